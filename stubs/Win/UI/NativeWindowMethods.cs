// Stand-in for the base library's native window calls: the managed equivalent, or the "not available" answer.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public static partial class NativeWindowMethods
	{
		public const int GWL_HWNDPARENT = -8;

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		/// <summary>
		/// Unlike Win32 WindowFromPoint, this searches only this application's forms, stacked by
		/// opening order rather than z-order, and does not skip disabled windows.
		/// </summary>
		public static IntPtr WindowFromPointApi(Point screenPt)
		{
			FormCollection forms = Application.OpenForms;

			// Forms opened later are taken as lying above those opened before.
			for (int i = forms.Count - 1; i >= 0; i--)
			{
				Form form = forms[i];

				if (form == null || !form.Visible || form.IsDisposed || !form.Bounds.Contains(screenPt))
					continue;

				Control control = form;

				while (true)
				{
					Control child = control.GetChildAtPoint(control.PointToClient(screenPt), GetChildAtPointSkip.Invisible);

					if (child == null)
						break;

					control = child;
				}

				return control.Handle;
			}

			return IntPtr.Zero;
		}

		public static IntPtr GetFocusApi()
		{
			Form form = Form.ActiveForm;

			if (form == null)
				return IntPtr.Zero;

			Control control = form;

			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
				control = ((ContainerControl)control).ActiveControl;

			return control.Focused || control == form ? control.Handle : IntPtr.Zero;
		}

		public static IntPtr SetFocusApi(IntPtr hWnd)
		{
			IntPtr previous = GetFocusApi();
			Control control = Control.FromHandle(hWnd);

			if (control != null)
				control.Focus();

			return previous;
		}

		/// <summary>
		/// Other indexes give zero, not the value Win32 GetWindowLong returns.
		/// </summary>
		public static IntPtr GetWindowLong(IntPtr hWnd, int index)
		{
			if (index != GWL_HWNDPARENT)
				return IntPtr.Zero;

			Control control = Control.FromHandle(hWnd);

			if (control == null)
				return IntPtr.Zero;

			Form form = control as Form;

			if (form != null && form.Owner != null)
				return form.Owner.Handle;

			return control.Parent != null ? control.Parent.Handle : IntPtr.Zero;
		}

		/// <summary>
		/// Always zero, unlike Win32 GetSystemMenu.
		/// </summary>
		public static IntPtr GetSystemMenuApi(IntPtr hWnd, bool revert)
		{
			return IntPtr.Zero;
		}

		public static int DwmGetWindowAttributeApi(IntPtr hWnd, uint attribute, ref RECT rect, uint size)
		{
			// E_NOTIMPL
			return unchecked((int)0x80004001);
		}
	}
}
