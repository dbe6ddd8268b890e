using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	/// <summary>
	/// The example's form, set up in code as a form's designer code would set it up. Its parts: this file (docked
	/// toolbars, tools, keyboard, editor tools), ExampleForm.Menus.cs (popup menus) and ExampleForm.Customize.cs
	/// (customizing, save and load).
	/// </summary>
	public partial class ExampleForm : Form
	{
		private readonly UltraToolbarsManager toolbarsManager;

		public ExampleForm(string[] args)
		{
			this.Text = "Toolbars example";
			this.ClientSize = new Size(640, 400);

			// A docked toolbar with button tools; a click, Ctrl+N or Alt+mnemonic prints the tool's key.
			this.toolbarsManager = new UltraToolbarsManager();
			this.toolbarsManager.DockWithinContainer = this;

			ButtonTool newTool = new ButtonTool("New");
			newTool.SharedProps.Caption = "&New";
			newTool.SharedProps.Shortcut = Shortcut.CtrlN;
			ButtonTool openTool = new ButtonTool("Open");
			openTool.SharedProps.Caption = "&Open";
			// A state button with a tool tip toggles on each click.
			StateButtonTool boldTool = new StateButtonTool("Bold");
			boldTool.SharedProps.Caption = "&Bold";
			boldTool.SharedProps.ToolTipText = "Bold text";
			this.toolbarsManager.Tools.AddRange(new ToolBase[] { newTool, openTool, boldTool });
			// A small and a large image each, so that large icons, Text Only and the button image entries show.
			Icon[] icons = { SystemIcons.Application, SystemIcons.Question, SystemIcons.Information };
			ToolBase[] imageTools = { newTool, openTool, boldTool };
			for (int i = 0; i < icons.Length; i++)
			{
				imageTools[i].SharedProps.AppearancesSmall.Appearance.Image = icons[i].ToBitmap();
				imageTools[i].SharedProps.AppearancesLarge.Appearance.Image = icons[i].ToBitmap();
			}

			UltraToolbar standard = new UltraToolbar("Standard");
			standard.DockedPosition = DockedPosition.Top;
			standard.DockedRow = 0;
			standard.DockedColumn = 0;
			standard.Text = "Standard";
			this.toolbarsManager.Toolbars.Add(standard);
			standard.Tools.AddToolRange(new string[] { "New", "Open", "Bold" });

			// A second toolbar beside the first, with the editor tools; the combo box sets the manager's Style; a font list.
			MaskedEditTool phoneTool = new MaskedEditTool("Phone");
			phoneTool.MaskInput = "###-####";
			phoneTool.SharedProps.Caption = "&Phone";
			TextBoxTool findTool = new TextBoxTool("Find");
			findTool.SharedProps.Caption = "F&ind";
			LabelTool styleLabel = new LabelTool("StyleLabel");
			styleLabel.SharedProps.Caption = "&Style:";
			ComboBoxTool styleTool = new ComboBoxTool("Style");
			styleTool.SharedProps.Caption = "Style &list";
			foreach (ToolbarStyle style in new[] { ToolbarStyle.Default, ToolbarStyle.Office2000, ToolbarStyle.Office2003, ToolbarStyle.Office2007, ToolbarStyle.Office2010, ToolbarStyle.Office2013, ToolbarStyle.WindowsVista })
				styleTool.ValueList.ValueListItems.Add(style, style.ToString());
			FontListTool fontTool = new FontListTool("Font");
			fontTool.SharedProps.Caption = "Font";
			this.toolbarsManager.Tools.AddRange(new ToolBase[] { phoneTool, findTool, styleLabel, styleTool, fontTool });

			UltraToolbar editors = new UltraToolbar("Editors");
			editors.DockedPosition = DockedPosition.Top;
			editors.DockedRow = 0;
			editors.DockedColumn = 1;
			editors.Text = "Editors";
			this.toolbarsManager.Toolbars.Add(editors);
			editors.Tools.AddToolRange(new string[] { "Phone", "Find", "StyleLabel", "Style", "Font" });

			this.toolbarsManager.ToolClick += delegate(object sender, ToolClickEventArgs e)
			{
				StateButtonTool state = e.Tool as StateButtonTool;
				Console.WriteLine("ToolClick: " + e.Tool.Key + (state != null ? " Checked=" + state.Checked : ""));
			};
			this.toolbarsManager.ToolValueChanged += delegate(object sender, ToolEventArgs e)
			{
				object value = e.Tool is TextEditorToolBase ? ((TextEditorToolBase)e.Tool).Value : (object)((StateButtonTool)e.Tool).Checked;
				Console.WriteLine("ToolValueChanged: " + e.Tool.Key + " = " + value);
				if (e.Tool.Key == "Style" && value is ToolbarStyle)
					this.toolbarsManager.Style = (ToolbarStyle)value;
			};
			this.toolbarsManager.ToolbarModified += delegate(object sender, ToolbarModifiedEventArgs e)
			{
				Console.WriteLine("ToolbarModified: " + e.Toolbar.Key + " " + e.ToolbarChangeType);
			};

			this.AddMenus();
			this.AddCustomizing(args);

			Console.WriteLine("Form opened");
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
		}
	}
}
