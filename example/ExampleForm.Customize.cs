using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace Fensarix.Win.UltraWinToolbars.Example
{
	public partial class ExampleForm
	{
		/// <summary>Runtime customizing, the tool context menu, saving and loading the layout.</summary>
		private void AddCustomizing(string[] args)
		{
			// The layout file: the first argument, else "layout" beside the exe (".xml" and ".bin" are added).
			string file = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layout");
			string[,] tools = {
				{ "Cut", "Edit", "Cu&t", "Moves the selection to the clipboard." },
				{ "Copy", "Edit", "&Copy", "Copies the selection to the clipboard." },
				{ "Paste", "Edit", "&Paste", "Inserts the clipboard's contents." },
				{ "Customize", "Layout", "Customi&ze...", "Opens the customize dialog." },
				{ "SaveXml", "Layout", "Save layout", "Saves the layout as XML." },
				{ "LoadXml", "Layout", "Load layout", "Loads the layout saved as XML." },
				{ "SaveBinary", "Layout", "Save binary", "Saves the layout in binary form." },
				{ "LoadBinary", "Layout", "Load binary", "Loads the layout saved in binary form." } };
			UltraToolbar toolbar = new UltraToolbar("Customizing") { DockedPosition = DockedPosition.Top, Text = "Customizing" };
			this.toolbarsManager.Toolbars.Add(toolbar);

			for (int i = 0; i < tools.GetLength(0); i++)
			{
				// The Edit menu (ExampleForm.Menus.cs) holds Cut, Copy and Paste already.
				bool exists = this.toolbarsManager.Tools.Exists(tools[i, 0]);
				ToolBase tool = exists ? this.toolbarsManager.Tools[tools[i, 0]] : new ButtonTool(tools[i, 0]);
				tool.SharedProps.Category = tools[i, 1];
				tool.SharedProps.Caption = tools[i, 2];
				tool.SharedProps.CustomizerDescription = tools[i, 3];
				if (!exists)
					this.toolbarsManager.Tools.Add(tool);

				// Cut stays off every toolbar: it is dragged there from the dialog's Commands list.
				if (i > 0)
					toolbar.Tools.AddTool(tools[i, 0]);
			}

			this.toolbarsManager.ToolClick += delegate(object sender, ToolClickEventArgs e)
			{
				// A missing file or one that holds no layout: the library throws, the example shows why and goes on.
				try
				{
					switch (e.Tool.Key)
					{
						case "Customize": this.toolbarsManager.ShowCustomizeDialog(); break;
						case "SaveXml": this.toolbarsManager.SaveAsXml(file + ".xml", true); break;
						case "LoadXml": this.toolbarsManager.LoadFromXml(file + ".xml"); break;
						case "SaveBinary": this.toolbarsManager.SaveAsBinary(file + ".bin", true); break;
						case "LoadBinary": this.toolbarsManager.LoadFromBinary(file + ".bin"); break;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, e.Tool.SharedProps.Caption);
				}
			};
		}
	}
}
