// Stand-in for the base library's design-time editors.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.Design
{
	// Edits a flags enumeration whose zero value means "default": a drop-down list with a check box
	// per flag. No flag checked gives the zero value back.
	public partial class DefaultableFlagsEnumerationUITypeEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider != null
				? (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))
				: null;

			if (service == null || value == null || !value.GetType().IsEnum)
				return value;

			Type type = value.GetType();
			long current = Convert.ToInt64(value);

			using (CheckedListBox list = new CheckedListBox())
			{
				list.CheckOnClick = true;
				list.BorderStyle = BorderStyle.None;

				foreach (object flag in Enum.GetValues(type))
				{
					long bits = Convert.ToInt64(flag);
					if (bits == 0)
						continue;

					list.Items.Add(flag, (current & bits) == bits);
				}

				list.Height = Math.Min(list.ItemHeight * (list.Items.Count + 1), 300);
				service.DropDownControl(list);

				long result = 0;
				foreach (object flag in list.CheckedItems)
					result |= Convert.ToInt64(flag);

				return Enum.ToObject(type, result);
			}
		}
	}
}
