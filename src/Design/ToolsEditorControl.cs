using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>Lets the handler leave a tool out of the source list of a <see cref="ToolsEditorControl"/>.</summary>
	internal delegate void FilterToolEventHandler(object sender, FilterToolEventArgs e);

	/// <summary>The tool the source list would show; clear IncludeTool to leave it out.</summary>
	internal class FilterToolEventArgs : EventArgs
	{
		internal FilterToolEventArgs(IToolBaseDesignerInfo tool)
		{
			this.Tool = tool;
			this.IncludeTool = true;
		}

		internal IToolBaseDesignerInfo Tool { get; private set; }

		internal bool IncludeTool { get; set; }
	}

	/// <summary>
	/// Edits a tools collection: the tools that may be added are listed on the left, the collection
	/// on the right, with buttons to add, remove and move. Changes go straight into the collection.
	/// </summary>
	internal class ToolsEditorControl : UserControl
	{
		private readonly ListBox lstSource = new ListBox();
		private readonly ListBox lstDestination = new ListBox();
		private IToolsCollectionBaseDesignerInfo sourceTools;
		private IToolsCollectionBaseDesignerInfo destinationTools;

		internal event FilterToolEventHandler FilterSourceTool;

		internal ToolsEditorControl()
		{
			this.Size = new Size(480, 200);
			this.Controls.Add(this.lstSource);
			this.Controls.Add(this.lstDestination);
			this.AddButton(">", 0, delegate { this.AddSelected(); });
			this.AddButton("<", 1, delegate { this.RemoveSelected(); });
			this.AddButton(SR.GetString("CustomizeDlg_MoveUp"), 2, delegate { this.MoveSelected(-1); });
			this.AddButton(SR.GetString("CustomizeDlg_MoveDown"), 3, delegate { this.MoveSelected(1); });
			this.lstSource.DoubleClick += delegate { this.AddSelected(); };
			this.lstDestination.DoubleClick += delegate { this.RemoveSelected(); };
		}

		/// <summary>When true, a tool in the destination is not listed in the source.</summary>
		internal bool HideSourceToolOnDestinationAdd { get; set; }

		internal IToolsCollectionBaseDesignerInfo SourceTools
		{
			get { return this.sourceTools; }
			set { this.sourceTools = value; this.RefreshLists(); }
		}

		internal IToolsCollectionBaseDesignerInfo DestinationTools
		{
			get { return this.destinationTools; }
			set { this.destinationTools = value; this.RefreshLists(); }
		}

		private Button AddButton(string text, int row, EventHandler click)
		{
			Button button = new Button { Text = text, Tag = row };
			button.Click += click;
			this.Controls.Add(button);
			return button;
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			int buttonWidth = 75;
			int listWidth = (this.ClientSize.Width - buttonWidth - 16) / 2;
			this.lstSource.SetBounds(0, 0, listWidth, this.ClientSize.Height);
			this.lstDestination.SetBounds(this.ClientSize.Width - listWidth, 0, listWidth, this.ClientSize.Height);

			foreach (Control control in this.Controls)
			{
				if (control is Button)
					control.SetBounds(listWidth + 8, 8 + (int)control.Tag * 28, buttonWidth, 23);
			}
		}

		/// <summary>Lists the collections again, keeping the selections where they can be kept.</summary>
		internal void RefreshLists()
		{
			int sourceIndex = this.lstSource.SelectedIndex;
			int destinationIndex = this.lstDestination.SelectedIndex;

			this.lstSource.Items.Clear();
			this.lstDestination.Items.Clear();

			if (this.destinationTools != null)
			{
				foreach (IToolBaseDesignerInfo tool in this.destinationTools)
					this.lstDestination.Items.Add(new ToolWrapper(tool));
			}

			if (this.sourceTools != null)
			{
				foreach (IToolBaseDesignerInfo tool in this.sourceTools)
				{
					if (this.HideSourceToolOnDestinationAdd && this.destinationTools != null && this.destinationTools.IndexOf(tool.Key) >= 0)
						continue;

					FilterToolEventArgs args = new FilterToolEventArgs(tool);

					if (this.FilterSourceTool != null)
						this.FilterSourceTool(this, args);

					if (args.IncludeTool)
						this.lstSource.Items.Add(new ToolWrapper(tool));
				}
			}

			Select(this.lstSource, sourceIndex);
			Select(this.lstDestination, destinationIndex);
		}

		private static void Select(ListBox list, int index)
		{
			if (list.Items.Count > 0)
				list.SelectedIndex = Math.Min(Math.Max(index, 0), list.Items.Count - 1);
		}

		private void AddSelected()
		{
			ToolWrapper wrapper = this.lstSource.SelectedItem as ToolWrapper;

			if (wrapper == null || this.destinationTools == null)
				return;

			int index = this.lstDestination.SelectedIndex < 0 ? this.destinationTools.Count : this.lstDestination.SelectedIndex + 1;
			this.destinationTools.InternalInsertAt(wrapper.Tool, index, false);
			this.RefreshLists();
			Select(this.lstDestination, index);
		}

		private void RemoveSelected()
		{
			int index = this.lstDestination.SelectedIndex;

			if (index < 0 || this.destinationTools == null)
				return;

			this.destinationTools.Remove(this.destinationTools[index]);
			this.RefreshLists();
		}

		private void MoveSelected(int offset)
		{
			int index = this.lstDestination.SelectedIndex;
			int newIndex = index + offset;

			if (index < 0 || newIndex < 0 || newIndex >= this.lstDestination.Items.Count)
				return;

			this.destinationTools.ChangeIndexOf(this.destinationTools[index], newIndex);
			this.RefreshLists();
			Select(this.lstDestination, newIndex);
		}
	}

	/// <summary>
	/// The customize dialog's popup menu designer page: pick a popup menu tool, then edit the tools
	/// of its menu from the manager's tools.
	/// </summary>
	internal class PopupMenuDesignerControl : UserControl
	{
		private readonly IUltraToolbarsManagerDesignerInfo manager;
		private readonly ComboBox coMenus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
		private readonly ToolsEditorControl editor = new ToolsEditorControl { Dock = DockStyle.Fill };

		internal PopupMenuDesignerControl(IToolAddedNotification customizer, IUltraToolbarsManagerDesignerInfo manager)
		{
			this.manager = manager;
			this.Controls.Add(this.editor);
			this.Controls.Add(this.coMenus);
			this.coMenus.SelectedIndexChanged += delegate
			{
				IPopupMenuToolDesignerInfo menu = this.SelectedMenu;
				this.editor.SourceTools = menu == null ? null : manager.Tools;
				this.editor.DestinationTools = menu == null ? null : menu.Tools;
			};
			this.editor.FilterSourceTool += delegate(object sender, FilterToolEventArgs e)
			{
				// A menu does not list itself.
				e.IncludeTool = (object)e.Tool != this.SelectedMenu;
			};
			this.Reset();
		}

		private IToolBaseDesignerInfo SelectedTool
		{
			get { return this.coMenus.SelectedItem is ToolWrapper ? ((ToolWrapper)this.coMenus.SelectedItem).Tool : null; }
		}

		private IPopupMenuToolDesignerInfo SelectedMenu
		{
			get { return this.SelectedTool as IPopupMenuToolDesignerInfo; }
		}

		/// <summary>Lists the manager's popup menu tools again and selects the first.</summary>
		internal void Reset()
		{
			this.coMenus.Items.Clear();

			foreach (IToolBaseDesignerInfo tool in this.manager.Tools)
			{
				if (tool is IPopupMenuToolDesignerInfo)
					this.coMenus.Items.Add(new ToolWrapper(tool));
			}

			if (this.coMenus.Items.Count > 0)
				this.coMenus.SelectedIndex = 0;
			else
				this.editor.SourceTools = this.editor.DestinationTools = null;
		}

		internal void RefreshLists()
		{
			this.editor.RefreshLists();
		}

		/// <summary>A deleted popup menu tool leaves the menu list; a deleted tool leaves the lists.</summary>
		internal void OnToolDeleted(IToolBaseDesignerInfo tool)
		{
			if (tool is IPopupMenuToolDesignerInfo)
				this.Reset();
			else
				this.RefreshLists();
		}

		/// <summary>A new popup menu tool joins the menu list; any new tool joins the source list.</summary>
		internal void OnNewToolCreated(IToolBaseDesignerInfo tool)
		{
			if (tool is IPopupMenuToolDesignerInfo)
			{
				IToolBaseDesignerInfo selected = this.SelectedTool;
				this.Reset();

				for (int i = 0; i < this.coMenus.Items.Count; i++)
				{
					if (((ToolWrapper)this.coMenus.Items[i]).Tool == selected)
						this.coMenus.SelectedIndex = i;
				}
			}

			this.RefreshLists();
		}
	}
}
