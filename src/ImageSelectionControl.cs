using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Picks a tool's image in the customize dialog: one of the manager's image list (the selected
	/// image is then its index), an image file (the image itself) or none. A preview shows the choice.
	/// </summary>
	internal class ImageSelectionControl : UserControl
	{
		internal delegate void OnImageSelectedEventHandler(object sender, EventArgs e);

		private readonly ListView lstImages = new ListView { View = View.LargeIcon, MultiSelect = false, HideSelection = false };
		private readonly PictureBox preview = new PictureBox { SizeMode = PictureBoxSizeMode.CenterImage, BorderStyle = BorderStyle.FixedSingle };
		private readonly Button cmdBrowse = new Button();
		private readonly Button cmdClear = new Button();
		private ImageList imageList;
		private object selectedImage;
		private bool initializing;

		internal event OnImageSelectedEventHandler OnImageSelected;

		internal ImageSelectionControl()
		{
			this.cmdBrowse.Text = SR.GetString("CustomizeDlg_BrowseImage");
			this.cmdClear.Text = SR.GetString("NoneLiteral");
			this.Controls.AddRange(new Control[] { this.lstImages, this.preview, this.cmdBrowse, this.cmdClear });
			this.lstImages.SelectedIndexChanged += this.OnListSelectionChanged;
			this.cmdBrowse.Click += this.OnBrowse;
			this.cmdClear.Click += delegate { this.lstImages.SelectedItems.Clear(); this.SetSelectedImage(null); };
		}

		/// <summary>Whether the preview of the selected image shows beside the list.</summary>
		[DefaultValue(false)]
		public bool ShowPreview
		{
			get { return this.preview.Visible; }
			set { this.preview.Visible = value; this.PerformLayout(); }
		}

		/// <summary>The image chosen: an image list index, an image, or null.</summary>
		internal object SelectedImage
		{
			get { return this.selectedImage; }
		}

		/// <summary>Lists the images of the image list and marks the tool's current image.</summary>
		internal void Initialize(IUltraToolbarsManagerDesignerInfo manager, ImageList imageList, bool small, object currentImage)
		{
			this.initializing = true;

			try
			{
				// Without a list given, the manager's list of the size asked for.
				this.imageList = imageList != null || manager == null ? imageList : (small ? manager.ImageListSmallResolved : manager.ImageListLargeResolved);
				this.lstImages.Items.Clear();
				this.lstImages.LargeImageList = this.imageList;

				if (this.imageList != null)
				{
					for (int i = 0; i < this.imageList.Images.Count; i++)
						this.lstImages.Items.Add(new ListViewItem(string.Empty, i));
				}

				this.selectedImage = currentImage;

				if (currentImage is int && (int)currentImage >= 0 && (int)currentImage < this.lstImages.Items.Count)
					this.lstImages.Items[(int)currentImage].Selected = true;

				this.UpdatePreview();
			}
			finally
			{
				this.initializing = false;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			int previewWidth = this.preview.Visible ? 48 : 0;
			int buttonsTop = this.ClientSize.Height - 23;
			this.lstImages.SetBounds(0, 0, this.ClientSize.Width - previewWidth - 4, Math.Max(buttonsTop - 4, 0));
			this.preview.SetBounds(this.ClientSize.Width - previewWidth, 0, previewWidth, 48);
			this.cmdBrowse.SetBounds(0, buttonsTop, 80, 23);
			this.cmdClear.SetBounds(84, buttonsTop, 80, 23);
		}

		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			if (!this.initializing && this.lstImages.SelectedIndices.Count > 0)
				this.SetSelectedImage(this.lstImages.SelectedIndices[0]);
		}

		private void OnBrowse(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = SR.GetString("CustomizeDlg_ImageFilter");

				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				Image image;

				try
				{
					image = Image.FromFile(dialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, SR.GetString("ErrorMessageCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				this.lstImages.SelectedItems.Clear();
				this.SetSelectedImage(image);
			}
		}

		private void SetSelectedImage(object image)
		{
			this.selectedImage = image;
			this.UpdatePreview();

			if (this.OnImageSelected != null)
				this.OnImageSelected(this, EventArgs.Empty);
		}

		private void UpdatePreview()
		{
			if (this.selectedImage is Image)
				this.preview.Image = (Image)this.selectedImage;
			else if (this.selectedImage is int && this.imageList != null && (int)this.selectedImage >= 0 && (int)this.selectedImage < this.imageList.Images.Count)
				this.preview.Image = this.imageList.Images[(int)this.selectedImage];
			else
				this.preview.Image = null;
		}
	}

	/// <summary>
	/// Shows in a property grid only the properties that are particular to a tool's type, the ones
	/// the customize dialog's basic properties page does not already show.
	/// </summary>
	internal class CustomizeToolCustomTypeDescriptorAdapter : CustomTypeDescriptor
	{
		private readonly object component;

		internal CustomizeToolCustomTypeDescriptorAdapter(object component)
			: base(TypeDescriptor.GetProvider(component).GetTypeDescriptor(component))
		{
			this.component = component;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return this.GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			PropertyDescriptorCollection unique = new PropertyDescriptorCollection(null);

			foreach (PropertyDescriptor property in base.GetProperties(attributes))
			{
				// The members every tool has are on the basic page or in the full property grid.
				if (property.IsBrowsable && !property.ComponentType.IsAssignableFrom(typeof(ToolBase)))
					unique.Add(property);
			}

			return unique;
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this.component;
		}
	}
}
