using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Helpers shared by the toolbars manager, its menus, dialogs and designers.
	/// </summary>
	internal static class ToolbarsManagerUtilities
	{
		// The colours of a hot-tracked menu item in the Windows Vista look.
		private static readonly Color VistaActiveItemBackColor = Color.FromArgb(232, 242, 254);
		private static readonly Color VistaActiveItemBackColor2 = Color.FromArgb(205, 228, 252);
		private static readonly Color VistaActiveItemBorderColor = Color.FromArgb(174, 207, 247);

		/// <summary>The form of this application that is active, or null when none is.</summary>
		internal static Form ActiveForm
		{
			get { return Form.ActiveForm; }
		}

		/// <summary>Activates the form and brings it to the front.</summary>
		internal static void ActivateForm(Form form)
		{
			if (form == null || form.IsDisposed)
				return;

			form.Activate();
			form.BringToFront();
		}

		/// <summary>Gives the control the focus, where it can take it.</summary>
		internal static bool FocusControl(Control control)
		{
			return control != null && control.CanFocus && control.Focus();
		}

		/// <summary>The form's MDI parent, or null when it is no MDI child.</summary>
		internal static Form GetMdiParent(Form form)
		{
			return form == null ? null : form.MdiParent;
		}

		internal static bool IsNullOrEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>Adds two sizes, keeping each dimension at int.MaxValue where the sum would overflow.</summary>
		internal static Size AddSizesWithoutOverflow(Size size1, Size size2)
		{
			return new Size(AddWithoutOverflow(size1.Width, size2.Width), AddWithoutOverflow(size1.Height, size2.Height));
		}

		private static int AddWithoutOverflow(int value1, int value2)
		{
			long sum = (long)value1 + value2;

			return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, sum));
		}

		/// <summary>The distance in pixels from the point to the nearest edge of the rectangle; 0 inside it.</summary>
		internal static double CalculateDistanceFromRect(Rectangle rect, Point point)
		{
			int dx = Math.Max(Math.Max(rect.Left - point.X, 0), point.X - (rect.Right - 1));
			int dy = Math.Max(Math.Max(rect.Top - point.Y, 0), point.Y - (rect.Bottom - 1));

			return Math.Sqrt((double)dx * dx + (double)dy * dy);
		}

		/// <summary>
		/// How a drop down that does not fit on its monitor is moved or sized, for the menu setting; the
		/// default setting takes the action given.
		/// </summary>
		internal static SplitMonitorAction ResolveSplitMonitorAction(MultiMonitorDropDownBehavior behavior, SplitMonitorAction defaultAction)
		{
			switch (behavior)
			{
				case MultiMonitorDropDownBehavior.ShiftToMonitorWithExclusionRect:
				case MultiMonitorDropDownBehavior.ShiftToMonitorWithCursor:
					return SplitMonitorAction.Move;
				case MultiMonitorDropDownBehavior.UseMonitorWithCursor:
				case MultiMonitorDropDownBehavior.UseMonitorWithLargerDropRectPortion:
					return SplitMonitorAction.Resize;
				case MultiMonitorDropDownBehavior.None:
					return SplitMonitorAction.None;
				default:
					return defaultAction;
			}
		}

		/// <summary>
		/// Fills the colours of a Vista style menu item that are requested and not yet set: an active
		/// (hot-tracked) item gets a light blue gradient with a blue border.
		/// </summary>
		internal static void ResolveVistaMenuItemAppearanceDefaults(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, PopupItemInfo popupInfo)
		{
			if ((popupInfo & PopupItemInfo.Active) == 0)
				return;

			AppearanceData defaults = new AppearanceData();
			defaults.BackColor = VistaActiveItemBackColor;
			defaults.BackColor2 = VistaActiveItemBackColor2;
			defaults.BackGradientStyle = GradientStyle.Vertical;
			defaults.BorderColor = VistaActiveItemBorderColor;

			AppearancePropFlags flags = requestedProps & (AppearancePropFlags.BackColor | AppearancePropFlags.BackColor2 | AppearancePropFlags.BackGradientStyle | AppearancePropFlags.BorderColor);
			AppearancePropFlags before = flags;

			AppearanceData.MergeAppearance(ref appearance, ref defaults, ref flags);

			// Clear the flags of the properties that were filled here.
			requestedProps &= ~(before & ~flags);
		}

		/// <summary>Points the holder at the manager's appearances collection, so a shared appearance resolves by key.</summary>
		internal static void SetAppearanceHolderCollection(AppearanceHolder holder, UltraToolbarsManager manager)
		{
			if (holder != null && manager != null && manager.HasAppearances)
				holder.Collection = manager.Appearances;
		}

		/// <summary>
		/// Paints the glass part of a dock area (the part the form's glass frame shows through); false
		/// when the manager has no glass area, so the caller paints as usual.
		/// </summary>
		internal static bool DrawRegionedAreaForGlass(UltraToolbarsDockArea dockArea, UIElement element, ref UIElementDrawParams drawParams)
		{
			if (dockArea == null || dockArea.ToolbarsManager == null || !dockArea.ToolbarsManager.HasGlassArea)
				return false;

			drawParams.Graphics.FillRectangle(Brushes.Black, element.Rect);
			return true;
		}

		/// <summary>
		/// The background image of a dock area over glass is left out, so the glass shows; false when the
		/// manager has no glass area, so the caller draws the image.
		/// </summary>
		internal static bool DrawRegionedBackgroundImageForGlass(UltraToolbarsDockArea dockArea, UIElement element, ref UIElementDrawParams drawParams)
		{
			return dockArea != null && dockArea.ToolbarsManager != null && dockArea.ToolbarsManager.HasGlassArea;
		}
	}
}
