using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace Fensarix.Win.UltraWinToolbars.Tests
{
	public class CustomizeJobTests
	{
		/// <summary>Saves the manager's layout and loads it into a new manager on a new form.</summary>
		private static UltraToolbarsManager RoundTrip(UltraToolbarsManager manager, bool xml, bool saveCustomizations)
		{
			MemoryStream stream = new MemoryStream();

			if (xml)
				manager.SaveAsXml(stream, saveCustomizations);
			else
				manager.SaveAsBinary(stream, saveCustomizations);

			stream.Position = 0;
			UltraToolbarsManager loaded = new UltraToolbarsManager();

			if (xml)
				loaded.LoadFromXml(stream);
			else
				loaded.LoadFromBinary(stream);

			return loaded;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ChangedLayoutSavedAndLoadedIntoANewManagerComesBack(bool xml)
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open", "Cut"))
			{
				toolbar.Tools["Open"].CustomizedVisible = DefaultableBoolean.False;
				toolbar.Tools["Cut"].InstanceProps.IsFirstInGroup = true;
				toolbar.Text = "Mine";
				toolbar.Float(new Point(300, 300));
				manager.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
				manager.Tools["New"].SharedProps.Caption = "Create";

				UltraToolbarsManager loaded = RoundTrip(manager, xml, true);

				Assert.Equal(new[] { "New", "Open", "Cut" }, new[] { loaded.Tools[0].Key, loaded.Tools[1].Key, loaded.Tools[2].Key });
				Assert.Equal("Mine", loaded.Toolbars["Standard"].Text);
				Assert.Equal(DockedPosition.Floating, loaded.Toolbars["Standard"].DockedPosition);
				Assert.Equal(DefaultableBoolean.False, loaded.ToolbarSettings.AllowHiding);
				Assert.Equal(DefaultableBoolean.False, loaded.Toolbars["Standard"].Tools["Open"].CustomizedVisible);
				Assert.True(loaded.Toolbars["Standard"].Tools["Cut"].InstanceProps.IsFirstInGroup);
				Assert.Equal("Create", loaded.Toolbars["Standard"].Tools["New"].CaptionResolved);
			}
		}

		[Fact]
		public void LayoutSavedWithoutCustomizationsLeavesThemOut()
		{
			UltraToolbarsManager manager;
			UltraToolbar toolbar;

			using (Form form = ToolbarJobTests.CreateForm(out manager, out toolbar, "New", "Open"))
			{
				toolbar.Tools["Open"].CustomizedVisible = DefaultableBoolean.False;
				toolbar.Tools["New"].CustomizedCaption = "Renamed";

				UltraToolbarsManager loaded = RoundTrip(manager, true, false);

				Assert.Equal(DefaultableBoolean.Default, loaded.Toolbars["Standard"].Tools["Open"].CustomizedVisible);
				Assert.Equal("New", loaded.Toolbars["Standard"].Tools["New"].CaptionResolved);
				Assert.True(manager.SavingCustomizations);
			}
		}

		[Fact]
		public void ListToolItemsAndComboBoxValuesSurviveARoundTrip()
		{
			UltraToolbarsManager manager = new UltraToolbarsManager();
			ListTool list = new ListTool("Windows");
			list.ListToolItems.Add("a", "First", true);
			list.ListToolItems.Add("b", "Second");
			list.SelectedItemIndex = 1;
			ComboBoxTool combo = new ComboBoxTool("Zoom") { DropDownStyle = DropDownStyle.DropDownList };
			combo.ValueList.ValueListItems.Add(100, "100%");
			manager.Tools.AddRange(new ToolBase[] { list, combo, new PopupColorPickerTool("Colour") { Color = Color.Red } });

			UltraToolbarsManager loaded = RoundTrip(manager, true, true);
			ListTool loadedList = (ListTool)loaded.Tools["Windows"];
			ComboBoxTool loadedCombo = (ComboBoxTool)loaded.Tools["Zoom"];

			Assert.Equal(new[] { "First", "Second" }, new[] { loadedList.ListToolItems[0].Text, loadedList.ListToolItems[1].Text });
			Assert.True(loadedList.ListToolItems["a"].Checked);
			Assert.Equal(1, loadedList.SelectedItemIndex);
			Assert.Equal(DropDownStyle.DropDownList, loadedCombo.DropDownStyle);
			Assert.Equal("100%", loadedCombo.ValueList.ValueListItems[0].DisplayText);
			Assert.Equal(Color.Red.ToArgb(), ((PopupColorPickerTool)loaded.Tools["Colour"]).Color.ToArgb());
		}
	}
}
