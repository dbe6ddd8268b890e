/*
 * Builds the small modal dialogs that the toolbar customize dialog opens: new and rename toolbar,
 * keyboard shortcuts, new tool, insert or add an existing tool, rearrange commands, and convert a
 * tool's type. Each dialog stacks its rows through CustomizeSubDialogBase.AddRow, in top-down
 * order, and must call AddButtons last, because AddButtons reads the running row position to place
 * the buttons and size the form. Where a dialog must stay open until its input is valid, the OK
 * button has DialogResult.None, and its handler sets OK only after a successful change. The
 * dialogs act directly on the toolbars manager through its designer-info interfaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The plain layout the customize dialog's small dialogs share: rows of controls top down and
	/// OK / Cancel buttons at the bottom right.
	/// </summary>
	internal abstract class CustomizeSubDialogBase : Form
	{
		private const int Spacing = 8;
		/// <summary>
		/// Top of the next row; AddRow advances it and AddButtons reads it.
		/// </summary>
		private int nextTop = Spacing;

		protected CustomizeSubDialogBase(string caption, int width)
		{
			this.Text = caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			// The height is a placeholder that AddButtons replaces.
			this.ClientSize = new Size(width, 40);
		}

		/// <summary>Adds the control as the next row, across the dialog's width.</summary>
		protected T AddRow<T>(T control, int height) where T : Control
		{
			control.SetBounds(Spacing, this.nextTop, this.ClientSize.Width - 2 * Spacing, height);
			this.Controls.Add(control);
			// Rows are 4 pixels apart: a label at 8 with height 16 moves the next row to 28.
			this.nextTop += height + 4;
			return control;
		}

		protected Label AddLabel(string text)
		{
			return this.AddRow(new Label { Text = text }, 16);
		}

		/// <summary>Adds the buttons in a row at the bottom right; the first is the accept button, a Cancel button the cancel one.</summary>
		protected void AddButtons(params Button[] buttons)
		{
			int left = this.ClientSize.Width - Spacing;

			// Buttons are placed right to left, 75 wide with 10 pixels between them. With width
			// 280 and two buttons, the last spans 192–267 and the first 107–182.
			for (int i = buttons.Length - 1; i >= 0; i--)
			{
				left -= 80;
				buttons[i].SetBounds(left, this.nextTop + 4, 75, 23);
				this.Controls.Add(buttons[i]);
				left -= 5;

				// Any button whose DialogResult is Cancel also answers the Escape key.
				if (buttons[i].DialogResult == DialogResult.Cancel)
					this.CancelButton = buttons[i];
			}

			// buttons[0] requires at least one button; Enter clicks this first one.
			this.AcceptButton = buttons[0];
			// Leaves 12 pixels below the buttons, which start 4 pixels under the last row.
			this.ClientSize = new Size(this.ClientSize.Width, this.nextTop + 23 + 2 * Spacing);
		}

		protected static Button CreateButton(string text, DialogResult result, EventHandler click)
		{
			Button button = new Button { Text = text, DialogResult = result };

			if (click != null)
				button.Click += click;

			return button;
		}

		/// <summary>Shows an error about the dialog's input; the dialog stays open with the control focused.</summary>
		protected void ShowInputError(Control control, string text)
		{
			MessageBox.Show(this, text, SR.GetString("ErrorMessageCaption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			// The caller leaves DialogResult at None, so the dialog stays open for a correction.
			control.Focus();
		}
	}

	/// <summary>Asks for the name of a new toolbar and adds it to the manager.</summary>
	internal class CustomizeDialogNewToolbar : CustomizeSubDialogBase
	{
		private readonly IUltraToolbarsManagerDesignerInfo manager;
		private readonly TextBox txtName;

		internal CustomizeDialogNewToolbar(IUltraToolbarsManagerDesignerInfo manager)
			: base(SR.GetString("CustomizeDialog_NewToolbar"), 280)
		{
			this.manager = manager;
			this.AddLabel(SR.GetString("CustomizeDlg_ToolbarName"));
			this.txtName = this.AddRow(new TextBox(), 20);

			// Suggests the first numbered name no toolbar has: if numbers 1 and 2 are taken, it
			// proposes 3.
			int number = 1;
			while (manager.Toolbars.Exists(SR.GetString("CustomizeDlg_CustomToolbarName", number)))
				number++;

			this.txtName.Text = SR.GetString("CustomizeDlg_CustomToolbarName", number);
			// The OK button closes the dialog only on a good name (OnOk): under Mono a button's DialogResult closes it at once.
			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.None, this.OnOk), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));
		}

		/// <summary>The toolbar made when the dialog closed with OK.</summary>
		internal IUltraToolbarDesignerInfo NewToolbar { get; private set; }

		private void OnOk(object sender, EventArgs e)
		{
			// Surrounding spaces are dropped before the empty and duplicate checks, and the
			// trimmed name is the one stored.
			string name = this.txtName.Text.Trim();

			if (name.Length == 0)
				this.ShowInputError(this.txtName, SR.GetString("CustomizeDlg_ToolbarNameEmpty"));
			else if (this.manager.Toolbars.Exists(name))
				this.ShowInputError(this.txtName, SR.GetString("CustomizeDlg_ToolbarExists", name));
			else
			{
				this.NewToolbar = this.manager.CreateNewToolbar(name);
				this.NewToolbar.Text = name;
				this.DialogResult = DialogResult.OK;
			}
		}
	}

	/// <summary>Changes the caption of a toolbar.</summary>
	internal class CustomizeDialogRenameToolbar : CustomizeSubDialogBase
	{
		private readonly IUltraToolbarDesignerInfo toolbar;
		private readonly TextBox txtName;

		internal CustomizeDialogRenameToolbar(IUltraToolbarsManagerDesignerInfo manager, IUltraToolbarDesignerInfo toolbar)
			: base(SR.GetString("CustomizeDialog_Rename"), 280)
		{
			this.toolbar = toolbar;
			this.AddLabel(SR.GetString("CustomizeDlg_ToolbarName"));
			this.txtName = this.AddRow(new TextBox { Text = toolbar.Text }, 20);
			// As in CustomizeDialogNewToolbar, OnOk closes the dialog only on a good name.
			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.None, this.OnOk), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));
		}

		private void OnOk(object sender, EventArgs e)
		{
			string name = this.txtName.Text.Trim();

			if (name.Length == 0)
				this.ShowInputError(this.txtName, SR.GetString("CustomizeDlg_ToolbarNameEmpty"));
			else
			{
				// Unlike the new-toolbar dialog, an existing name is accepted here.
				this.toolbar.Text = name;
				this.DialogResult = DialogResult.OK;
			}
		}
	}

	/// <summary>A borderless window that shows a command's caption and its description, closed by a click or when it loses the focus.</summary>
	internal class DescriptionToolTipDialog : Form, IMessageFilter
	{
		private readonly string caption;
		private readonly string description;

		internal DescriptionToolTipDialog(string caption, string description)
		{
			// A null caption is measured and drawn as empty text; a missing description is
			// replaced by a resource text.
			this.caption = caption ?? string.Empty;
			this.description = string.IsNullOrEmpty(description) ? SR.GetString("CustomizeDlg_NoDescription") : description;
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.BackColor = SystemColors.Info;
			this.ForeColor = SystemColors.InfoText;

			using (Font bold = new Font(this.Font, FontStyle.Bold))
			{
				Size captionSize = TextRenderer.MeasureText(this.caption, bold);
				Size descriptionSize = TextRenderer.MeasureText(this.description, this.Font, new Size(300, 0), TextFormatFlags.WordBreak);
				// The description wraps at 300 pixels. The window is as wide as the wider of the
				// caption and the description plus 6 pixels on each side, and as tall as both plus
				// the gaps used in OnPaint.
				this.ClientSize = new Size(Math.Max(captionSize.Width, descriptionSize.Width) + 12, captionSize.Height + descriptionSize.Height + 14);
			}

			// It stays until the next click or key anywhere (Mono deactivates a form shown this way at once).
			Application.AddMessageFilter(this);
		}

		public bool PreFilterMessage(ref Message m)
		{
			// WM_KEYDOWN, WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN, WM_NCLBUTTONDOWN
			if (m.Msg == 0x100 || m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207 || m.Msg == 0xA1)
				this.Close();

			// Returning false lets the click or key still reach its target after the window
			// closes.
			return false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle rect = this.ClientRectangle;

			using (Font bold = new Font(this.Font, FontStyle.Bold))
			{
				Size captionSize = TextRenderer.MeasureText(this.caption, bold);
				TextRenderer.DrawText(e.Graphics, this.caption, bold, new Point(6, 5), this.ForeColor);
				// The description starts 4 pixels below the caption, which is drawn at y = 5.
				TextRenderer.DrawText(e.Graphics, this.description, this.Font, new Rectangle(6, 9 + captionSize.Height, rect.Width - 12, rect.Height), this.ForeColor, TextFormatFlags.WordBreak);
			}

			ControlPaint.DrawBorder(e.Graphics, rect, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
		}

		protected override void OnClosed(EventArgs e)
		{
			// The filter is removed before disposal so the closed window no longer receives
			// messages; the window then disposes itself, so callers do not.
			Application.RemoveMessageFilter(this);
			base.OnClosed(e);
			this.Dispose();
		}
	}

	/// <summary>
	/// Assigns keyboard shortcuts to commands: pick a category and a command, then a shortcut; a
	/// shortcut that another command has is taken from it. At run time the customized shortcut changes.
	/// </summary>
	internal class CustomizeDialogKeyboard : CustomizeSubDialogBase
	{
		private readonly IUltraToolbarsManagerDesignerInfo manager;
		/// <summary>
		/// True means the designed Shortcut is edited; false means only the run-time
		/// CustomizedShortcut is edited.
		/// </summary>
		private readonly bool designMode;
		private readonly ListBox lstCategories;
		private readonly ListBox lstCommands;
		private readonly ComboBox coShortcut;
		private readonly Label lblCurrent;

		internal CustomizeDialogKeyboard(IUltraToolbarsManagerDesignerInfo manager, bool designMode, List<Shortcut> excludedShortcuts)
			: base(SR.GetString("CustomizeDlg_KeyboardTitle"), 360)
		{
			this.manager = manager;
			this.designMode = designMode;

			this.AddLabel(SR.GetString("CustomizeDialog_CategoriesMidAmp"));
			this.lstCategories = this.AddRow(new ListBox(), 90);
			this.AddLabel(SR.GetString("CustomizeDialog_CommandsEndAmp"));
			this.lstCommands = this.AddRow(new ListBox(), 120);
			this.lblCurrent = this.AddLabel(string.Empty);
			this.AddLabel(SR.GetString("CustomizeDialog_Shortcut"));
			this.coShortcut = this.AddRow(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 21);

			foreach (Shortcut shortcut in Enum.GetValues(typeof(Shortcut)))
			{
				// Shortcuts in the excluded list are never offered.
				if (excludedShortcuts == null || !excludedShortcuts.Contains(shortcut))
					this.coShortcut.Items.Add(new ShortcutWrapper(shortcut));
			}

			this.AddButtons(
				CreateButton(SR.GetString("CustomizeDlg_Assign"), DialogResult.None, this.OnAssign),
				CreateButton(SR.GetString("CustomizeDlg_Remove"), DialogResult.None, this.OnRemove),
				CreateButton(SR.GetString("CustomizeDialog_CloseNoAmp"), DialogResult.Cancel, null));

			DesignerUtilities.LoadCategoriesIntoControl(manager, this.lstCategories, true, true);
			this.lstCategories.SelectedIndexChanged += delegate
			{
				this.lstCommands.Items.Clear();
				DesignerUtilities.LoadToolsList(manager, this.lstCommands, this.lstCategories.SelectedItem as CategoryWrapper, designMode);
			};
			this.lstCommands.SelectedIndexChanged += delegate { this.ShowCurrentShortcut(); };

			// Choosing the first category fires SelectedIndexChanged, which fills the command
			// list.
			if (this.lstCategories.Items.Count > 0)
				this.lstCategories.SelectedIndex = 0;
		}

		private ToolBase SelectedTool
		{
			get
			{
				ToolWrapper wrapper = this.lstCommands.SelectedItem as ToolWrapper;
				// Separators and an empty selection give null, so Assign and Remove do nothing for
				// them.
				return wrapper == null || wrapper.IsSeparator ? null : wrapper.Tool;
			}
		}

		private Shortcut GetShortcut(ISharedPropsDesignerInfo props)
		{
			// At run time a command shows its customized shortcut once it has one, and its
			// designed shortcut until then.
			return this.designMode || !props.IsShortcutCustomized ? props.Shortcut : props.CustomizedShortcut;
		}

		private void SetShortcut(ISharedPropsDesignerInfo props, Shortcut shortcut)
		{
			if (this.designMode)
				props.Shortcut = shortcut;
			else
				props.CustomizedShortcut = shortcut;
		}

		private void ShowCurrentShortcut()
		{
			ToolBase tool = this.SelectedTool;
			Shortcut current = tool == null ? Shortcut.None : this.GetShortcut(tool.SharedProps);

			this.lblCurrent.Text = SR.GetString("CustomizeDlg_CurrentShortcut", new ShortcutWrapper(current));
		}

		private void OnAssign(object sender, EventArgs e)
		{
			ToolBase tool = this.SelectedTool;
			ShortcutWrapper wrapper = this.coShortcut.SelectedItem as ShortcutWrapper;

			if (tool == null || wrapper == null)
				return;

			// A shortcut belongs to one command: the command that had it loses it.
			if (wrapper.Shortcut != Shortcut.None)
			{
				foreach (IToolBaseDesignerInfo other in this.manager.Tools)
				{
					// Checks every tool in the manager except the one being assigned.
					if (other != (IToolBaseDesignerInfo)tool && this.GetShortcut(other.SharedProps) == wrapper.Shortcut)
						this.SetShortcut(other.SharedProps, Shortcut.None);
				}
			}

			this.SetShortcut(tool.SharedProps, wrapper.Shortcut);
			this.ShowCurrentShortcut();
		}

		private void OnRemove(object sender, EventArgs e)
		{
			ToolBase tool = this.SelectedTool;

			if (tool == null)
				return;

			// At run time this stores None as the customized shortcut rather than restoring the
			// designed one.
			this.SetShortcut(tool.SharedProps, Shortcut.None);
			this.ShowCurrentShortcut();
		}
	}

	/// <summary>
	/// Creates a tool: its type from the tool types allowed where it goes, its key, caption and
	/// category. The tool is added to the manager and the customizer is told.
	/// </summary>
	internal class CustomizeDialogNewTool : CustomizeSubDialogBase
	{
		private readonly IUltraToolbarsManagerDesignerInfo manager;
		private readonly IToolAddedNotification customizer;
		private readonly ListBox lstTypes;
		private readonly TextBox txtKey;
		private readonly TextBox txtCaption;
		private readonly TextBox txtCategory;

		internal CustomizeDialogNewTool(IUltraToolbarsManagerDesignerInfo manager, IToolAddedNotification customizer, string category)
			: this(manager, customizer, category, false, false, false, false, false, false, TaskPaneFilterMode.IgnoreTaskPaneInfo)
		{
		}

		internal CustomizeDialogNewTool(IUltraToolbarsManagerDesignerInfo manager, IToolAddedNotification customizer, string category,
			bool ensureVisibleOnMenus, bool ensureVisibleOnToolbars, bool ensureVisibleOnVerticalToolbars, bool ensureVisibleOnRibbonGroup,
			bool ensureVisibleOnApplicationMenuArea, bool ensureVisibleOnQat, TaskPaneFilterMode taskPaneFilterMode)
			: base(SR.GetString("CustomizeDialog_NewTool"), 320)
		{
			this.manager = manager;
			this.customizer = customizer;

			this.AddLabel(SR.GetString("CustomizeDlg_ToolType"));
			this.lstTypes = this.AddRow(new ListBox(), 120);
			this.AddLabel(SR.GetString("CustomizeDialog_Key"));
			this.txtKey = this.AddRow(new TextBox(), 20);
			this.AddLabel(SR.GetString("CustomizeDialog_Caption"));
			this.txtCaption = this.AddRow(new TextBox(), 20);
			this.AddLabel(SR.GetString("CustomizeDialog_Category"));
			this.txtCategory = this.AddRow(new TextBox { Text = category }, 20);
			// As in CustomizeDialogNewToolbar, OnOk closes the dialog only on a good key.
			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.None, this.OnOk), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));

			foreach (IToolDefinition definition in manager.GetToolDefinitions())
			{
				// A type is offered when built-in types are shown, when it is custom, or in design
				// mode, and only when it is valid for the requested places and task pane filter.
				if ((manager.ShowBuiltInToolTypesInCustomizer || definition.IsCustom || manager.IsDesignMode) &&
					DesignerUtilities.IsToolDefinitionValid(definition, ensureVisibleOnMenus, ensureVisibleOnToolbars, ensureVisibleOnVerticalToolbars,
						ensureVisibleOnRibbonGroup, ensureVisibleOnApplicationMenuArea, ensureVisibleOnQat, !manager.SupportsOffice2007ViewStyle, taskPaneFilterMode))
					this.lstTypes.Items.Add(definition);
			}

			this.lstTypes.SelectedIndexChanged += delegate { this.SuggestKey(); };

			// Selecting the first type fills in a suggested key and caption at once.
			if (this.lstTypes.Items.Count > 0)
				this.lstTypes.SelectedIndex = 0;
		}

		/// <summary>Proposes the type's instance name with the first number no tool has as key.</summary>
		private void SuggestKey()
		{
			IToolDefinition definition = this.lstTypes.SelectedItem as IToolDefinition;

			if (definition == null)
				return;

			int number = 1;
			// If Base1 and Base2 already exist, Base3 is proposed; the caption copies the key.
			while (this.manager.Tools.Exists(definition.InstanceNameBase + number))
				number++;

			this.txtKey.Text = definition.InstanceNameBase + number;
			this.txtCaption.Text = this.txtKey.Text;
		}

		private void OnOk(object sender, EventArgs e)
		{
			IToolDefinition definition = this.lstTypes.SelectedItem as IToolDefinition;
			string key = this.txtKey.Text.Trim();

			// With no type selected, the click does nothing and the dialog stays open.
			if (definition == null)
				return;

			if (key.Length == 0 || this.manager.Tools.Exists(key))
			{
				this.ShowInputError(this.txtKey, key.Length == 0 ? SR.GetString("LE_ToolKeyEmpty") : SR.GetString("CustomizeToolKeyExistsError", key));
				return;
			}

			IToolBaseDesignerInfo tool = this.manager.CreateToolInstance(definition, key);
			tool.SharedProps.Caption = this.txtCaption.Text;
			// The category is trimmed, but the caption is kept exactly as typed.
			tool.SharedProps.Category = this.txtCategory.Text.Trim();
			// The customizer, if any, is told only after the tool has been added to the manager.
			this.manager.Tools.Add(tool);

			if (this.customizer != null)
				this.customizer.OnNewToolAdded(tool);

			this.DialogResult = DialogResult.OK;
		}
	}

	/// <summary>Picks one of the manager's tools; the base of the dialogs that insert an existing tool.</summary>
	internal abstract class CustomizeToolPickerDialogBase : CustomizeSubDialogBase
	{
		protected readonly IUltraToolbarsManagerDesignerInfo manager;
		private readonly ListBox lstCategories;
		private readonly ListBox lstCommands;

		protected CustomizeToolPickerDialogBase(IUltraToolbarsManagerDesignerInfo manager, string caption)
			: base(caption, 320)
		{
			this.manager = manager;
			this.AddLabel(SR.GetString("CustomizeDialog_CategoriesMidAmp"));
			this.lstCategories = this.AddRow(new ListBox(), 90);
			this.AddLabel(SR.GetString("CustomizeDialog_CommandsEndAmp"));
			this.lstCommands = this.AddRow(new ListBox(), 150);
			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.OK, this.OnOk), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));

			DesignerUtilities.LoadCategoriesIntoControl(manager, this.lstCategories, true, true);
			this.lstCategories.SelectedIndexChanged += delegate
			{
				this.lstCommands.Items.Clear();
				DesignerUtilities.LoadToolsList(manager, this.lstCommands, this.lstCategories.SelectedItem as CategoryWrapper, manager.IsDesignMode);
			};
			// A double click acts like OK, including the check for a real command.
			this.lstCommands.DoubleClick += delegate { this.AcceptButton.PerformClick(); };

			if (this.lstCategories.Items.Count > 0)
				this.lstCategories.SelectedIndex = this.lstCategories.Items.Count - 1;
		}

		private void OnOk(object sender, EventArgs e)
		{
			// The OK button already set DialogResult.OK; resetting it to None keeps the dialog
			// open when no command or a separator is selected.
			ToolWrapper wrapper = this.lstCommands.SelectedItem as ToolWrapper;

			if (wrapper == null || wrapper.IsSeparator)
				this.DialogResult = DialogResult.None;
			else
				this.OnToolPicked(wrapper.Tool);
		}

		protected abstract void OnToolPicked(IToolBaseDesignerInfo tool);
	}

	/// <summary>Inserts an existing tool after the tool the context menu was opened on.</summary>
	internal class CustomizeDialogExistingTool : CustomizeToolPickerDialogBase
	{
		private readonly IToolAddedNotification customizer;
		private readonly IToolBaseDesignerInfo sourceTool;

		internal CustomizeDialogExistingTool(IToolAddedNotification customizer, IToolBaseDesignerInfo sourceTool)
			: base(sourceTool.ToolbarsManager, SR.GetString("CustomizeDlgInsertExistingItem"))
		{
			this.customizer = customizer;
			this.sourceTool = sourceTool;
		}

		protected override void OnToolPicked(IToolBaseDesignerInfo tool)
		{
			IToolsCollectionBaseDesignerInfo destination = this.sourceTool.ParentCollection;
			int index = destination.IndexOf(this.sourceTool);

			// The tool goes right after the source tool; if the source is not in its collection,
			// it is added at the end.
			destination.InternalInsertAt(tool, index < 0 ? destination.Count : index + 1, false);
			this.customizer.OnExistingToolsInserted(destination);
		}
	}

	/// <summary>Adds an existing tool to a toolbar or menu at a position, for the rearrange commands dialog.</summary>
	internal class CustomizeDialogAddCommand : CustomizeToolPickerDialogBase
	{
		private readonly IToolsCollectionBaseDesignerInfo destination;
		private readonly int index;

		internal CustomizeDialogAddCommand(IUltraToolbarsManagerDesignerInfo manager, IToolsCollectionBaseDesignerInfo destination, int index)
			: base(manager, SR.GetString("CustomizeDlg_AddCommand"))
		{
			this.destination = destination;
			this.index = index;
		}

		protected override void OnToolPicked(IToolBaseDesignerInfo tool)
		{
			// The index is clamped into 0..Count: 7 in a 5-item collection inserts at 5, the end;
			// -2 inserts at 0.
			this.destination.InternalInsertAt(tool, Math.Min(Math.Max(this.index, 0), this.destination.Count), false);
		}
	}

	/// <summary>
	/// Rearranges the tools of a toolbar or a menu: pick the toolbar or menu, then move, delete or
	/// add its commands.
	/// </summary>
	internal class CustomizeDialogRearrangeCommands : CustomizeSubDialogBase
	{
		private readonly IUltraToolbarsManagerDesignerInfo manager;
		private readonly ComboBox coOwner;
		private readonly ListBox lstTools;

		internal CustomizeDialogRearrangeCommands(IUltraToolbarsManagerDesignerInfo manager, CustomizeDialog dialog)
			: base(SR.GetString("CustomizeDialog_RearrangeCommands"), 440)
		{
			this.manager = manager;
			this.AddLabel(SR.GetString("CustomizeDlg_ChooseToolbarOrMenu"));
			this.coOwner = this.AddRow(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 21);
			this.AddLabel(SR.GetString("CustomizeDialog_CommandsEndAmp"));
			this.lstTools = this.AddRow(new ListBox(), 200);
			this.AddButtons(
				CreateButton(SR.GetString("CustomizeDlg_AddCommand"), DialogResult.None, this.OnAdd),
				CreateButton(SR.GetString("CustomizeDlgDelete"), DialogResult.None, this.OnDelete),
				CreateButton(SR.GetString("CustomizeDlg_MoveUp"), DialogResult.None, delegate { this.Move(-1); }),
				CreateButton(SR.GetString("CustomizeDlg_MoveDown"), DialogResult.None, delegate { this.Move(1); }),
				CreateButton(SR.GetString("CustomizeDialog_CloseNoAmp"), DialogResult.Cancel, null));

			// Toolbars are listed first, then every popup menu tool in the manager.
			foreach (IUltraToolbarDesignerInfo toolbar in manager.Toolbars)
				this.coOwner.Items.Add(new OwnerEntry(toolbar.Text, toolbar.Tools));

			foreach (IToolBaseDesignerInfo tool in manager.Tools)
			{
				IPopupMenuToolDesignerInfo menu = tool as IPopupMenuToolDesignerInfo;

				if (menu != null)
					this.coOwner.Items.Add(new OwnerEntry(tool.CustomizerCaptionResolved, menu.Tools));
			}

			// Each change of toolbar or menu reloads its tools and selects the first one.
			this.coOwner.SelectedIndexChanged += delegate { this.LoadTools(0); };

			if (this.coOwner.Items.Count > 0)
				this.coOwner.SelectedIndex = 0;
		}

		private IToolsCollectionBaseDesignerInfo SelectedTools
		{
			get
			{
				OwnerEntry entry = this.coOwner.SelectedItem as OwnerEntry;
				return entry == null ? null : entry.Tools;
			}
		}

		private void LoadTools(int selectedIndex)
		{
			this.lstTools.Items.Clear();

			if (this.SelectedTools == null)
				return;

			foreach (IToolBaseDesignerInfo tool in this.SelectedTools)
				this.lstTools.Items.Add(new ToolWrapper(tool));

			if (this.lstTools.Items.Count > 0)
				this.lstTools.SelectedIndex = Math.Min(Math.Max(selectedIndex, 0), this.lstTools.Items.Count - 1);
		}

		private void Move(int offset)
		{
			int index = this.lstTools.SelectedIndex;
			int newIndex = index + offset;

			// Moving up from the first item or down from the last does nothing.
			if (index < 0 || newIndex < 0 || newIndex >= this.lstTools.Items.Count)
				return;

			this.SelectedTools.ChangeIndexOf(this.SelectedTools[index], newIndex);
			// Reloading at newIndex keeps the moved tool selected.
			this.LoadTools(newIndex);
		}

		private void OnDelete(object sender, EventArgs e)
		{
			int index = this.lstTools.SelectedIndex;

			if (index < 0)
				return;

			this.SelectedTools.Remove(this.SelectedTools[index]);
			this.LoadTools(index);
		}

		private void OnAdd(object sender, EventArgs e)
		{
			if (this.SelectedTools == null)
				return;

			// The new command goes in front of the selected one, or at the end when nothing is
			// selected; reloading at that index selects the new command.
			int index = this.lstTools.SelectedIndex < 0 ? this.lstTools.Items.Count : this.lstTools.SelectedIndex;

			using (CustomizeDialogAddCommand dlg = new CustomizeDialogAddCommand(this.manager, this.SelectedTools, index))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					this.LoadTools(index);
			}
		}

		private sealed class OwnerEntry
		{
			private readonly string text;
			internal readonly IToolsCollectionBaseDesignerInfo Tools;

			internal OwnerEntry(string text, IToolsCollectionBaseDesignerInfo tools)
			{
				this.text = text;
				this.Tools = tools;
			}

			public override string ToString()
			{
				return this.text;
			}
		}
	}

	/// <summary>
	/// Changes a tool's type: a tool of the chosen type takes the tool's key, caption, category,
	/// shortcut and images and its place in every toolbar and menu that shows it.
	/// </summary>
	internal class CustomizeDialogConvertTool : CustomizeSubDialogBase
	{
		private readonly IToolBaseDesignerInfo tool;
		private readonly ListBox lstTypes;

		internal CustomizeDialogConvertTool(IToolBaseDesignerInfo tool)
			: base(SR.GetString("CustomizeDlgConvertToolType"), 300)
		{
			// A tool instance is replaced through its root tool, which holds the key and shared
			// properties.
			this.tool = tool.SharedProps.RootTool ?? tool;
			this.AddLabel(SR.GetString("CustomizeDlg_ToolType"));
			this.lstTypes = this.AddRow(new ListBox(), 150);
			this.AddButtons(CreateButton(SR.GetString("QatContextMenuTools_OK"), DialogResult.OK, this.OnOk), CreateButton(SR.GetString("QatContextMenuTools_Cancel"), DialogResult.Cancel, null));

			foreach (IToolDefinition definition in this.tool.ToolbarsManager.GetToolDefinitions())
			{
				// Only types other than the tool's own are offered.
				if (!DesignerUtilities.IsSameToolType(this.tool, definition))
					this.lstTypes.Items.Add(definition);
			}
		}

		private void OnOk(object sender, EventArgs e)
		{
			IToolDefinition definition = this.lstTypes.SelectedItem as IToolDefinition;

			// The OK button already set DialogResult.OK; None keeps the dialog open until a type
			// is chosen.
			if (definition == null)
			{
				this.DialogResult = DialogResult.None;
				return;
			}

			IUltraToolbarsManagerDesignerInfo manager = this.tool.ToolbarsManager;
			string key = this.tool.Key;
			ISharedPropsDesignerInfo oldProps = this.tool.SharedProps;

			// Where the tool shows: each instance's collection and index, taken out before the new tool goes in.
			List<IToolBaseDesignerInfo> instances = new List<IToolBaseDesignerInfo>();
			foreach (IToolBaseDesignerInfo instance in oldProps.ToolInstances)
			{
				if (instance != this.tool && instance.ParentCollection != null)
					instances.Add(instance);
			}

			// The original key still belongs to the old tool, so the new tool is created under a
			// temporary key and gets the real key only after the old tool is removed.
			IToolBaseDesignerInfo newTool = manager.CreateToolInstance(definition, key + "_converting");
			newTool.SharedProps.Caption = oldProps.Caption;
			newTool.SharedProps.Category = oldProps.Category;
			newTool.SharedProps.Shortcut = oldProps.Shortcut;
			newTool.SharedProps.AppearancesSmall.SetAppearanceImage(oldProps.AppearancesSmall.GetAppearanceImage());
			newTool.SharedProps.AppearancesLarge.SetAppearanceImage(oldProps.AppearancesLarge.GetAppearanceImage());

			List<KeyValuePair<IToolsCollectionBaseDesignerInfo, int>> places = new List<KeyValuePair<IToolsCollectionBaseDesignerInfo, int>>();
			foreach (IToolBaseDesignerInfo instance in instances)
			{
				IToolsCollectionBaseDesignerInfo collection = instance.ParentCollection;
				// Each index is read after earlier removals. For two instances at 2 and 5 in one
				// collection, removing the first records the second at 4; reinserting at 4 and
				// then 2 puts the new tool back at 2 and 5.
				places.Insert(0, new KeyValuePair<IToolsCollectionBaseDesignerInfo, int>(collection, collection.IndexOf(instance)));
				// Removing the instances before the root tool leaves no toolbar or menu pointing
				// at the old tool.
				collection.Remove(instance);
			}

			manager.Tools.Remove(this.tool);
			newTool.Key = key;
			manager.Tools.Add(newTool);

			// Put back last removed first, so each index is the one the old instance had.
			foreach (KeyValuePair<IToolsCollectionBaseDesignerInfo, int> place in places)
				place.Key.InternalInsertAt(newTool, Math.Min(place.Value, place.Key.Count), false);
		}
	}
}
