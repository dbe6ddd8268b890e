using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A category in the customize dialog's category lists: a user category by its name, or the
	/// "unassigned" and "all commands" entries. The list shows its text.
	/// </summary>
	internal class CategoryWrapper
	{
		private readonly string text;
		private readonly CategoryType type;

		internal CategoryWrapper(string text, CategoryType type)
		{
			this.text = text;
			this.type = type;
		}

		internal string Text
		{
			get { return this.text; }
		}

		internal CategoryType Type
		{
			get { return this.type; }
		}

		public override string ToString()
		{
			return this.text;
		}
	}

	/// <summary>A toolbar in the customize dialog's toolbars list, shown by its caption.</summary>
	internal class ToolbarListWrapper
	{
		private readonly IUltraToolbarDesignerInfo toolbar;

		internal ToolbarListWrapper(IUltraToolbarDesignerInfo toolbar)
		{
			this.toolbar = toolbar;
		}

		internal IUltraToolbarDesignerInfo Toolbar
		{
			get { return this.toolbar; }
		}

		/// <summary>The toolbar's caption, or its key where it has none.</summary>
		public override string ToString()
		{
			return string.IsNullOrEmpty(this.toolbar.Text) ? this.toolbar.Key : this.toolbar.Text;
		}
	}

	/// <summary>A shortcut in the customize dialog's shortcut list, shown as its key combination (e.g. "Ctrl+N").</summary>
	internal class ShortcutWrapper
	{
		private static readonly TypeConverter keysConverter = new KeysConverter();
		private readonly Shortcut shortcut;

		internal ShortcutWrapper(Shortcut shortcut)
		{
			this.shortcut = shortcut;
		}

		internal Shortcut Shortcut
		{
			get { return this.shortcut; }
		}

		public override string ToString()
		{
			return keysConverter.ConvertToString((Keys)this.shortcut);
		}
	}
}
