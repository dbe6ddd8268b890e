/*
 * Lets the user save the toolbars manager's layout to a file or load a layout from one. The
 * Load/Save radio buttons set the direction and relabel the action button. The filename box, typed
 * by hand or filled from a file picker, decides whether that button is enabled. The format group
 * is shown only when the manager reports SOAP support; otherwise UseBinary forces the binary
 * calls. The action handler opens a FileStream, calls the manager's save or load method, reports
 * the outcome in a message box and closes the dialog only on success.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraMessageBox;
using Infragistics.Shared.Serialization;
#endregion

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The dialog is used to Load and Save the Toolbases configuration information.
	/// </summary>
	internal class CustomizeDialogLoadSave : System.Windows.Forms.Form
	{
		#region Private Members

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button cmdLoadSave;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.RadioButton opLoad;
		private System.Windows.Forms.RadioButton opSave;
		private System.Windows.Forms.TextBox txtFilename;
		private System.Windows.Forms.RadioButton opXml;
		private System.Windows.Forms.RadioButton opBinary;
		private System.Windows.Forms.Button cmdGetFilename;
		private System.Windows.Forms.GroupBox grpOption;
		private System.Windows.Forms.GroupBox grpFormat;
		private System.Windows.Forms.Label lblFilename;

		/// <summary>
		/// Read once from the manager in the constructor. It controls whether the format group is
		/// visible and whether UseBinary can ever return false.
		/// </summary>
		private bool supportsSoap;
		/// <summary>
		/// Every save and load call goes to this object. It must not be null, because the
		/// constructor reads SupportsSoap from it straight away.
		/// </summary>
		private IUltraToolbarsManagerDesignerInfo toolbarsManager;
		#endregion Private Members

		#region Constructor / Dispose

		/// <summary>
		/// Initializes a new <see cref="CustomizeDialogLoadSave"/>
		/// </summary>
		/// <param name="toolbarsManager"></param>
		internal CustomizeDialogLoadSave(IUltraToolbarsManagerDesignerInfo toolbarsManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.toolbarsManager = toolbarsManager;
			supportsSoap = toolbarsManager.SupportsSoap;

			//
			// initialize from resources
			//
			this.Text = SR.GetString("CustomizeLoadSaveTitle");
			grpOption.Text = SR.GetString("CustomizeLoadSaveOptionLiteral");
			opLoad.Text = SR.GetString("CustomizeLoadSaveOption_Load");
			opSave.Text = SR.GetString("CustomizeLoadSaveOption_Save");
			// When the group is hidden, the user cannot change the format, and UseBinary returns
			// true whatever the radio state.
			if (supportsSoap)
			{
				grpFormat.Text = SR.GetString("CustomizeLoadSaveFormatLiteral");
				opBinary.Text = SR.GetString("CustomizeLoadSaveFormat_Binary");
				opXml.Text = SR.GetString("CustomizeLoadSaveFormat_Xml");
				grpFormat.Visible = true;
			}
			else
			{
				grpFormat.Visible = false;
			}

			// The button starts with the Load caption because opLoad is checked by default. After
			// that, the CheckedChanged handlers keep the caption in step.
			cmdLoadSave.Text = SR.GetString("CustomizeLoadSaveOption_Load");
			cmdClose.Text = SR.GetString("CustomizeLoadSaveCloseButton");
			lblFilename.Text = SR.GetString("CustomizeLoadSaveFilenameLiteral");

			// Do not allow minimize/maximize
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			// This overrides the false set in InitializeComponent, so the title bar gets a close
			// box while maximize and minimize stay off.
			this.ControlBox = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child controls are released by base.Dispose through the Controls collection; only
			// the components container is handled here.
			if ( disposing )
			{
				if ( components != null )
					components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion Constructor / Dispose

		#region InitializeComponent

		/// <summary>
		/// Custom Designer initialization.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdLoadSave = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.opLoad = new System.Windows.Forms.RadioButton();
			this.grpOption = new System.Windows.Forms.GroupBox();
			this.opSave = new System.Windows.Forms.RadioButton();
			this.lblFilename = new System.Windows.Forms.Label();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.grpFormat = new System.Windows.Forms.GroupBox();
			this.opXml = new System.Windows.Forms.RadioButton();
			this.opBinary = new System.Windows.Forms.RadioButton();
			this.cmdGetFilename = new System.Windows.Forms.Button();
			this.grpOption.SuspendLayout();
			this.grpFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmdLoadSave
			// 
			this.cmdLoadSave.Enabled = false;
			this.cmdLoadSave.Location = new System.Drawing.Point(288, 14);
			this.cmdLoadSave.Name = "cmdLoadSave";
			this.cmdLoadSave.Size = new System.Drawing.Size(72, 24);
			this.cmdLoadSave.TabIndex = 9;
			this.cmdLoadSave.Text = "Load";
			this.cmdLoadSave.Click += new System.EventHandler(this.cmdLoadSave_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(288, 46);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(72, 24);
			this.cmdClose.TabIndex = 10;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// opLoad
			// 
			this.opLoad.Checked = true;
			this.opLoad.Location = new System.Drawing.Point(16, 24);
			this.opLoad.Name = "opLoad";
			this.opLoad.Size = new System.Drawing.Size(88, 16);
			this.opLoad.TabIndex = 1;
			this.opLoad.TabStop = true;
			this.opLoad.Text = "Load";
			this.opLoad.CheckedChanged += new System.EventHandler(this.opLoad_CheckedChanged);
			// 
			// grpOption
			// 
			this.grpOption.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.opSave,
																					this.opLoad});
			this.grpOption.Location = new System.Drawing.Point(11, 9);
			this.grpOption.Name = "grpOption";
			this.grpOption.Size = new System.Drawing.Size(120, 80);
			this.grpOption.TabIndex = 0;
			this.grpOption.TabStop = false;
			this.grpOption.Text = "Option";
			// 
			// opSave
			// 
			this.opSave.Location = new System.Drawing.Point(16, 51);
			this.opSave.Name = "opSave";
			this.opSave.Size = new System.Drawing.Size(88, 16);
			this.opSave.TabIndex = 2;
			this.opSave.Text = "Save";
			this.opSave.CheckedChanged += new System.EventHandler(this.opSave_CheckedChanged);
			// 
			// lblFilename
			// 
			this.lblFilename.Location = new System.Drawing.Point(11, 106);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(232, 16);
			this.lblFilename.TabIndex = 6;
			this.lblFilename.Text = "File";
			// 
			// txtFilename
			// 
			this.txtFilename.BackColor = System.Drawing.SystemColors.Control;
			this.txtFilename.Location = new System.Drawing.Point(11, 122);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(229, 21);
			this.txtFilename.TabIndex = 7;
			this.txtFilename.Text = "";
			this.txtFilename.TextChanged += new System.EventHandler(this.txtFilename_TextChanged);
			// 
			// grpFormat
			// 
			this.grpFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.opXml,
																					this.opBinary});
			this.grpFormat.Location = new System.Drawing.Point(144, 9);
			this.grpFormat.Name = "grpFormat";
			this.grpFormat.Size = new System.Drawing.Size(120, 80);
			this.grpFormat.TabIndex = 3;
			this.grpFormat.TabStop = false;
			this.grpFormat.Text = "Format";
			// 
			// opXml
			// 
			this.opXml.Location = new System.Drawing.Point(16, 51);
			this.opXml.Name = "opXml";
			this.opXml.Size = new System.Drawing.Size(88, 16);
			this.opXml.TabIndex = 5;
			this.opXml.Text = "XML";
			// 
			// opBinary
			// 
			this.opBinary.Checked = true;
			this.opBinary.Location = new System.Drawing.Point(16, 24);
			this.opBinary.Name = "opBinary";
			this.opBinary.Size = new System.Drawing.Size(88, 16);
			this.opBinary.TabIndex = 4;
			this.opBinary.TabStop = true;
			this.opBinary.Text = "Binary";
			// 
			// cmdGetFilename
			// 
			this.cmdGetFilename.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdGetFilename.Location = new System.Drawing.Point(242, 122);
			this.cmdGetFilename.Name = "cmdGetFilename";
			this.cmdGetFilename.Size = new System.Drawing.Size(22, 20);
			this.cmdGetFilename.TabIndex = 8;
			this.cmdGetFilename.Text = "...";
			this.cmdGetFilename.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cmdGetFilename.Click += new System.EventHandler(this.cmdGetFilename_Click);
			// 
			// CustomizeDialogLoadSave
			// 
			this.AcceptButton = this.cmdLoadSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(371, 155);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cmdGetFilename,
																		  this.txtFilename,
																		  this.lblFilename,
																		  this.grpOption,
																		  this.cmdClose,
																		  this.cmdLoadSave,
																		  this.grpFormat});
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeDialogLoadSave";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Load/Save Configuration";
			this.grpOption.ResumeLayout(false);
			this.grpFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion InitializeComponent

		#region Event Handling

		/// <summary>
		/// The handler runs when opLoad flips either way. It rechecks the enable rule because Load
		/// needs an existing file and Save does not.
		/// </summary>
		private void opLoad_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdLoadSave.Text = SR.GetString("CustomizeLoadSaveOption_Load");
			this.SetLoadSaveButtonEnabledStatus();
		}

		private void opSave_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdLoadSave.Text = SR.GetString("CustomizeLoadSaveOption_Save");
			this.SetLoadSaveButtonEnabledStatus();
		}

		/// <summary>
		/// The rule is rechecked on every edit, so in Load mode each keystroke queries the file
		/// system.
		/// </summary>
		private void txtFilename_TextChanged(object sender, System.EventArgs e)
		{
			this.SetLoadSaveButtonEnabledStatus();
		}

		/// <summary>
		/// The picker type follows the direction and its filter follows the format. Changing the
		/// format later does not change a name already chosen.
		/// </summary>
		private void cmdGetFilename_Click(object sender, System.EventArgs e)
		{
			if (opSave.Checked)
			{
				SaveFileDialog dlg = new SaveFileDialog();
				
				dlg.Title = SR.GetString("CustomizeLoadSave_SelectSaveFileDialogTitle");

				if (UseBinary)
				{
					dlg.Filter = SR.GetString("CustomizeLoadSave_BinaryFilter");
				}
				else
				{
					dlg.Filter = SR.GetString("CustomizeLoadSave_XMLFilter");
				}

				dlg.OverwritePrompt = true;
				dlg.AddExtension = true;
				dlg.DefaultExt = ".dat";
				
				dlg.ShowDialog(this);

				// A cancelled dialog leaves FileName empty, so the existing text is kept. Setting
				// Text raises TextChanged, which re-runs the enable rule.
				if (!ToolbarsManagerUtilities.IsNullOrEmpty(dlg.FileName))
					this.txtFilename.Text = dlg.FileName;

				dlg.Dispose();
			}
			else
			{
				OpenFileDialog dlg = new OpenFileDialog();

				dlg.Title = SR.GetString("CustomizeLoadSave_SelectLoadFileDialogTitle");

				if (UseBinary)
				{
					dlg.Filter = SR.GetString("CustomizeLoadSave_BinaryFilter");
				}
				else
				{
					dlg.Filter = SR.GetString("CustomizeLoadSave_XMLFilter");
				}

				dlg.AddExtension = false;
				// The picker returns only existing files, which matches the Load enable rule.
				dlg.CheckFileExists = true;
				dlg.RestoreDirectory = false;
				
				dlg.ShowDialog(this);

				if (!ToolbarsManagerUtilities.IsNullOrEmpty(dlg.FileName))
					this.txtFilename.Text = dlg.FileName;

				dlg.Dispose();
			}
		}

		private void cmdLoadSave_Click(object sender, System.EventArgs e)
		{
			if (opSave.Checked)
			{
				// FileMode.Create truncates an existing file. Errors from opening the file, such
				// as a bad path or denied access, leave the stream null so the save error is
				// shown.
				FileStream stream = null;
				try
				{
					stream = new FileStream(this.txtFilename.Text,FileMode.Create);
				}
				catch
				{
					stream = null;
				}
				if (stream!=null)
				{
					stream.Seek(0, SeekOrigin.Begin);
					try
					{
						if (UseBinary)
						{
							toolbarsManager.SaveAsBinary(stream, true);
						}
						else
						{
							toolbarsManager.SaveAsXml(stream, true);
						}

						// The dialog closes only after a successful save. On failure it stays open
						// so the user can change the file or format and retry.
						UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_SaveSuccessful"),SR.GetString("CustomizeLoadSave_SaveSuccessfulTitle"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						stream.Close();
						this.Close();
					}
					catch
					{
						// Any exception from serialization gets the same generic warning. The file
						// may already have been truncated or partly written.
						UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_SaveError"),SR.GetString("CustomizeLoadSave_SaveErrorTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
						stream.Close();
					}
				}
				else
				{
					UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_SaveError"),SR.GetString("CustomizeLoadSave_SaveErrorTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			else
			{
				// The file is opened read-only. It may have been deleted since the enable check
				// ran, in which case the stream stays null and the load error is shown.
				FileStream stream = null;
				try
				{
					stream = new FileStream(this.txtFilename.Text,FileMode.Open,FileAccess.Read);
				}
				catch
				{
					stream = null;
				}
				if (stream!=null)
				{
					stream.Seek(0, SeekOrigin.Begin);
					try
					{
						if (UseBinary)
						{
							toolbarsManager.LoadFromBinary(stream);
						}
						else
						{
							toolbarsManager.LoadFromXml(stream);
						}

						UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_LoadSuccessful"),SR.GetString("CustomizeLoadSave_LoadSuccessfulTitle"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
						stream.Close();
						this.Close();
					}
					catch
					{
						UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_LoadError"),SR.GetString("CustomizeLoadSave_LoadErrorTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
						stream.Close();
					}
				}
				else
				{
					UltraMessageBoxManager.Show(this,SR.GetString("CustomizeLoadSave_LoadError"),SR.GetString("CustomizeLoadSave_LoadErrorTitle"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion Event Handling

		#region SoapSupported

		/// <summary>
		/// The getter returns true when SOAP is unsupported, whatever the radio state. For example,
		/// with supportsSoap false and opXml checked it still returns true. Otherwise it follows
		/// opBinary.
		/// </summary>
		private bool UseBinary
		{
			get
			{
				return ((!supportsSoap) || (opBinary.Checked));
			}
		}
		#endregion SoapSupported

		#region SetLoadSaveButtonEnabledStatus

		/// <summary>
		/// A non-empty name is always enough for Save. For Load, the file must also exist. For
		/// example, a name that doesn't exist yet leaves the button enabled under Save but disabled
		/// under Load.
		/// </summary>
		private void SetLoadSaveButtonEnabledStatus()
		{
			bool isEnabled = !ToolbarsManagerUtilities.IsNullOrEmpty(this.txtFilename.Text);
			if (isEnabled && this.opLoad.Checked)
			{
				isEnabled = System.IO.File.Exists(this.txtFilename.Text);
			}

			this.cmdLoadSave.Enabled = isEnabled;
		}

		#endregion SetLoadSaveButtonEnabledStatus

	}
}
