// Stand-in for the base library: drop-downs, each a borderless top-level window shown at the requested place, closed by a click outside.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// Placement constraints of a drop-down, kept while it is shown.
	public partial class DropDownRepositionInfo
	{
		public DropDownRepositionInfo(SplitMonitorAction splitMonitorAction)
		{
			this.SplitMonitorAction = splitMonitorAction;
		}

		public SplitMonitorAction SplitMonitorAction { get; set; }
		/// <summary>
		/// LeaveRoomForShadows and GrabHandleLocation are stored but not read by CalculateDropRect
		/// in this stub, so no room is kept for a shadow or a grab handle when placing the window.
		/// </summary>
		public bool LeaveRoomForShadows { get; set; }
		public Size MinimumSize { get; set; }
		public GrabHandleLocation GrabHandleLocation { get; set; }
	}

	// What DropDownManager.DropDown shows and how.
	public partial class DropDownManagerParameters
	{
		public DropDownManagerParameters(Control owner, Control dropDownControl, Control focusControl, EventHandler closeUpHandler,
			Rectangle exclusionRect, Size size, Point location, bool alignRight)
		{
			this.Owner = owner;
			this.DropDownControl = dropDownControl;
			this.FocusControl = focusControl;
			this.CloseUpHandler = closeUpHandler;
			this.ExclusionRect = exclusionRect;
			this.Size = size;
			this.Location = location;
			this.AlignRight = alignRight;
			this.ClearExisting = true;
			this.AutoCloseUp = true;
			this.EatMouseMessageOnAutoCloseup = true;
		}

		public Control Owner { get; private set; }
		public Control DropDownControl { get; private set; }
		public Control FocusControl { get; private set; }
		public EventHandler CloseUpHandler { get; private set; }
		public Rectangle ExclusionRect { get; private set; }
		public Size Size { get; private set; }
		public Point Location { get; private set; }
		public bool AlignRight { get; private set; }
		public bool ClearExisting { get; set; }
		public bool AutoCloseUp { get; set; }
		public bool IgnoreClicksInExclusionArea { get; set; }
		/// <summary>
		/// Set or not, a drop-down in this stub disappears at once when Close hides and disposes
		/// its window; the library fades it out when this is true.
		/// </summary>
		public bool ShouldFadeOnClose { get; set; }
		public DropDownPosition DropDownPosition { get; set; }
		public bool EatMouseMessageOnAutoCloseup { get; set; }
		/// <summary>
		/// Not read in this stub, so the drop-down window always stays rectangular, whereas the
		/// library shapes the window with the requested rounded corners.
		/// </summary>
		public Corners RoundedCorners { get; set; }
		public DropDownManager.AutoCloseUpDelegate AutoCloseUpHandler { get; set; }
		public DropDownRepositionInfo RepositionInfo { get; set; }
		public string DropDownFormIdentifier { get; set; }
	}

	// Helpers for the shape of drop-down windows.
	public static partial class DropDownRectangleInfo
	{
		public static void SetClippingRegion(Control window, Rectangle screenRect)
		{
			if (window == null || window.IsDisposed)
				return;

			Rectangle own = new Rectangle(Point.Empty, window.Size);
			Rectangle excluded = screenRect;
			excluded.Offset(-window.Left, -window.Top);

			Region region = new Region(own);
			region.Exclude(excluded);
			window.Region = region;
		}
	}

	// Shows, places and closes drop-down windows.
	public static partial class DropDownManager
	{
		// Called before a click outside closes a drop-down.
		public delegate void AutoCloseUpDelegate(AutoCloseUpInfo closeUpInfo);

		// The click that is about to close a drop-down.
		public partial class AutoCloseUpInfo
		{
			public AutoCloseUpInfo(Control control, MouseButtons button, bool isNonClientAreaMessage, bool eatMouseMessage)
			{
				this.Control = control;
				this.Button = button;
				this.IsNonClientAreaMessage = isNonClientAreaMessage;
				this.EatMouseMessage = eatMouseMessage;
			}

			public Control Control { get; private set; }
			public MouseButtons Button { get; private set; }
			public bool IsNonClientAreaMessage { get; private set; }
			public bool EatMouseMessage { get; set; }
		}

		private class DropDownWindow : Form
		{
			public DropDownWindow()
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.ControlBox = false;
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.Text = string.Empty;
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}
		}

		private class DropDownInfo
		{
			public DropDownManagerParameters Parameters;
			public DropDownWindow Window;
			public Rectangle OriginalRequestedScreenRect;
			public Rectangle ExclusionScreenRect;
			public DropDownPosition ActualDropDownPosition;
			public DropDownRepositionInfo RepositionInfo;
			public bool Hidden;
		}

		private class ClickFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				MouseButtons button;
				bool nonClient = false;

				switch (m.Msg)
				{
					case 0x201: button = MouseButtons.Left; break;          // WM_LBUTTONDOWN
					case 0x204: button = MouseButtons.Right; break;         // WM_RBUTTONDOWN
					case 0x207: button = MouseButtons.Middle; break;        // WM_MBUTTONDOWN
					case 0xA1: button = MouseButtons.Left; nonClient = true; break;   // WM_NCLBUTTONDOWN
					case 0xA4: button = MouseButtons.Right; nonClient = true; break;  // WM_NCRBUTTONDOWN
					case 0xA7: button = MouseButtons.Middle; nonClient = true; break; // WM_NCMBUTTONDOWN
					default: return false;
				}

				return OnMouseDownAnywhere(Control.FromChildHandle(m.HWnd), button, nonClient);
			}
		}

		// In the order they were dropped down; the last is on top.
		private static List<DropDownInfo> dropDowns = new List<DropDownInfo>();
		private static ClickFilter clickFilter;
		private static int suspendAutoCloseUpCount;

		public static void DropDown(DropDownManagerParameters parameters)
		{
			if (parameters == null || parameters.Owner == null || parameters.DropDownControl == null)
				return;

			if (parameters.ClearExisting)
				CloseAllDropDowns();
			else
				CloseDropDown(parameters.Owner);

			DropDownInfo info = new DropDownInfo();
			info.Parameters = parameters;
			info.ExclusionScreenRect = parameters.ExclusionRect;
			info.OriginalRequestedScreenRect = new Rectangle(parameters.Location, parameters.Size);
			info.RepositionInfo = parameters.RepositionInfo != null ? parameters.RepositionInfo : new DropDownRepositionInfo(SplitMonitorAction.Resize);

			DropDownPosition actual;
			Rectangle rect = CalculateDropRect(info.ExclusionScreenRect, info.OriginalRequestedScreenRect, parameters.Owner,
				parameters.AlignRight, parameters.DropDownPosition, info.RepositionInfo, out actual);
			info.ActualDropDownPosition = actual;

			DropDownWindow window = new DropDownWindow();
			window.Name = parameters.DropDownFormIdentifier;
			window.Bounds = rect;

			Control dropDownControl = parameters.DropDownControl;
			dropDownControl.Dock = DockStyle.Fill;
			window.Controls.Add(dropDownControl);
			info.Window = window;

			dropDowns.Add(info);
			EnsureClickFilter();

			Form ownerForm = parameters.Owner.FindForm();
			if (ownerForm != null && ownerForm != window && !ownerForm.IsDisposed)
				window.Show(ownerForm);
			else
				window.Show();

			// Another window taking the activation from the form closes its drop-downs, as a click elsewhere does.
			if (ownerForm != null && !(ownerForm is DropDownWindow))
			{
				ownerForm.Deactivate -= OnOwnerFormDeactivate;
				ownerForm.Deactivate += OnOwnerFormDeactivate;
			}

			// Showing may move the window a little; the requested bounds win.
			window.Bounds = rect;

			if (parameters.FocusControl != null && parameters.FocusControl.CanFocus)
				parameters.FocusControl.Focus();
		}

		public static void CloseDropDown(Control owner)
		{
			DropDownInfo info = Find(owner);

			if (info == null)
				return;

			// Drop-downs opened after this one inside it close with it.
			int index = dropDowns.IndexOf(info);
			for (int i = dropDowns.Count - 1; i > index; i--)
			{
				DropDownInfo later = dropDowns[i];

				if (IsInside(later.Parameters.Owner, info.Window))
					Close(later);
			}

			Close(info);
		}

		public static void CloseAllDropDowns()
		{
			for (int i = dropDowns.Count - 1; i >= 0; i--)
			{
				if (i < dropDowns.Count)
					Close(dropDowns[i]);
			}
		}

		private static void Close(DropDownInfo info)
		{
			if (!dropDowns.Remove(info))
				return;

			DropDownWindow window = info.Window;
			Control dropDownControl = info.Parameters.DropDownControl;

			if (window != null && !window.IsDisposed)
			{
				// Under Mono the window (or a tool tip) can take the focus although it shows without activation: the form
				// it was opened from gets the focus back, unless another application has it.
				Form form = window.Owner;
				while (form is DropDownWindow)
					form = form.Owner;

				bool hadFocus = window.ContainsFocus;
				window.Hide();

				if (form != null && !form.ContainsFocus && (hadFocus || Form.ActiveForm == form))
					(form.ActiveControl ?? form).Focus();

				// The drop-down control belongs to the caller: it is taken out before the window goes.
				if (dropDownControl != null && !dropDownControl.IsDisposed && dropDownControl.Parent == window)
					window.Controls.Remove(dropDownControl);

				window.Dispose();
			}

			EventHandler handler = info.Parameters.CloseUpHandler;
			if (handler != null)
				handler(dropDownControl, EventArgs.Empty);
		}

		public static bool IsDroppedDown(Control owner)
		{
			return Find(owner) != null;
		}

		public static void HideDropDown(Control owner)
		{
			DropDownInfo info = Find(owner);

			if (info == null || info.Hidden)
				return;

			info.Hidden = true;
			info.Window.Hide();
		}

		public static void UnHideDropDown(Control owner)
		{
			DropDownInfo info = Find(owner);

			if (info == null || !info.Hidden)
				return;

			info.Hidden = false;
			Rectangle bounds = info.Window.Bounds;
			info.Window.Show();
			info.Window.Bounds = bounds;
		}

		public static void SuspendAutoCloseUp()
		{
			suspendAutoCloseUpCount++;
		}

		public static void ResumeAutoCloseUp()
		{
			if (suspendAutoCloseUpCount > 0)
				suspendAutoCloseUpCount--;
		}

		private static DropDownInfo Find(Control owner)
		{
			if (owner == null)
				return null;

			for (int i = dropDowns.Count - 1; i >= 0; i--)
			{
				if (dropDowns[i].Parameters.Owner == owner)
					return dropDowns[i];
			}

			return null;
		}

		private static bool IsInside(Control control, Control container)
		{
			for (Control current = control; current != null; current = current.Parent)
			{
				if (current == container)
					return true;
			}

			return false;
		}

		public static Rectangle GetDropDownScreenRect(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.Window.Bounds : Rectangle.Empty;
		}

		public static Rectangle GetExclusionScreenRect(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.ExclusionScreenRect : Rectangle.Empty;
		}

		public static void SetExclusionScreenRect(Control owner, Rectangle exclusionScreenRect)
		{
			DropDownInfo info = Find(owner);

			if (info != null)
				info.ExclusionScreenRect = exclusionScreenRect;
		}

		public static Rectangle GetOriginalRequestedScreenRect(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.OriginalRequestedScreenRect : Rectangle.Empty;
		}

		public static bool GetAlignRight(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null && info.Parameters.AlignRight;
		}

		public static DropDownPosition GetDropDownPosition(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.Parameters.DropDownPosition : DropDownPosition.Default;
		}

		public static DropDownPosition GetActualDropDownPosition(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.ActualDropDownPosition : DropDownPosition.Default;
		}

		public static DropDownRepositionInfo GetRepositionInfo(Control owner)
		{
			DropDownInfo info = Find(owner);
			return info != null ? info.RepositionInfo : new DropDownRepositionInfo(SplitMonitorAction.Resize);
		}

		/// <summary>
		/// In this stub alignRight, dropDownPosition and repositionInfo are ignored. The area is
		/// the working area of the single screen found from the exclusion rectangle, else the
		/// owner's handle, else the requested location. So SplitMonitorAction never lets a
		/// drop-down span monitors here.
		/// </summary>
		public static Rectangle CalculateRestrictToRect(Rectangle exclusionRect, Rectangle requestedRect, Control owner, bool alignRight,
			DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo)
		{
			if (!exclusionRect.IsEmpty)
				return Screen.FromRectangle(exclusionRect).WorkingArea;

			if (owner != null && owner.IsHandleCreated)
				return Screen.FromControl(owner).WorkingArea;

			return Screen.FromPoint(requestedRect.Location).WorkingArea;
		}

		public static Rectangle CalculateDropRect(Rectangle exclusionRect, Rectangle requestedRect, Control owner, bool alignRight,
			DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo)
		{
			DropDownPosition actual;
			return CalculateDropRect(exclusionRect, requestedRect, owner, alignRight, dropDownPosition, repositionInfo, out actual);
		}

		public static Rectangle CalculateDropRect(Rectangle exclusionRect, Rectangle requestedRect, Control owner, bool alignRight,
			DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo, out DropDownPosition actualDropDownPosition)
		{
			Rectangle area = CalculateRestrictToRect(exclusionRect, requestedRect, owner, alignRight, dropDownPosition, repositionInfo);
			Size minimum = repositionInfo != null ? repositionInfo.MinimumSize : Size.Empty;
			bool sideways = dropDownPosition == DropDownPosition.RightOfExclusionArea || dropDownPosition == DropDownPosition.LeftOfExclusionArea;

			actualDropDownPosition = dropDownPosition == DropDownPosition.Default ? DropDownPosition.BelowExclusionAreaOrBelowParent : dropDownPosition;

			int x = alignRight ? requestedRect.X - Math.Min(requestedRect.Width, area.Width) : requestedRect.X;
			int y = requestedRect.Y;

			// Horizontal room: from the location to the edge of the working area.
			int roomRight = area.Right - Math.Max(area.Left, x);
			int width = Math.Min(requestedRect.Width, Math.Max(roomRight, 0));

			if (width < requestedRect.Width && width < area.Width)
			{
				// Too wide: a sideways drop-down goes left of the exclusion area, others move left.
				if (sideways && !exclusionRect.IsEmpty && exclusionRect.Left - area.Left > roomRight)
				{
					width = Math.Min(requestedRect.Width, exclusionRect.Left - area.Left);
					x = exclusionRect.Left - width;
					actualDropDownPosition = DropDownPosition.LeftOfExclusionArea;
				}
				else
				{
					width = Math.Min(requestedRect.Width, area.Width);
					x = area.Right - width;
				}
			}

			// Vertical room: below the location, or above the exclusion area.
			int roomBelow = area.Bottom - Math.Max(area.Top, y);
			int height = Math.Min(requestedRect.Height, Math.Max(roomBelow, 0));
			int room = area.Height;

			if (height < requestedRect.Height)
			{
				int top = !exclusionRect.IsEmpty && !sideways ? exclusionRect.Top : y;
				int roomAbove = top - area.Top;

				if (roomAbove > roomBelow && !exclusionRect.IsEmpty && !sideways)
				{
					height = room = Math.Min(requestedRect.Height, roomAbove);
					y = top - height;
					actualDropDownPosition = DropDownPosition.AboveExclusionArea;
				}
				else if (sideways || exclusionRect.IsEmpty)
				{
					height = Math.Min(requestedRect.Height, area.Height);
					y = area.Bottom - height;
				}
				else
					room = roomBelow;
			}

			// The minimum size never makes a drop down larger than the room on its side of the exclusion area: a taller
			// one scrolls.
			width = Math.Max(width, Math.Min(minimum.Width, area.Width));
			height = Math.Max(height, Math.Min(minimum.Height, room));

			x = Math.Max(area.Left, Math.Min(x, area.Right - width));
			y = Math.Max(area.Top, Math.Min(y, area.Bottom - height));

			return new Rectangle(x, y, width, height);
		}

		public static GrabHandleLocation GetRequiredGrabHandleLocation(Rectangle exclusionRect, Rectangle requestedRect, Control owner, bool alignRight,
			DropDownPosition dropDownPosition, DropDownRepositionInfo repositionInfo)
		{
			DropDownPosition actual;
			CalculateDropRect(exclusionRect, requestedRect, owner, alignRight, dropDownPosition, repositionInfo, out actual);

			return actual == DropDownPosition.AboveExclusionArea ? GrabHandleLocation.Top : GrabHandleLocation.Bottom;
		}

		public static void ResetDropDownPositionAndSize(Control owner, Rectangle newOriginalRequestedScreenRect, Rectangle newExclusionRect, bool recalculate)
		{
			ResetDropDownPositionAndSize(owner, newOriginalRequestedScreenRect, newExclusionRect, recalculate, false, null);
		}

		public static void ResetDropDownPositionAndSize(Control owner, Rectangle newOriginalRequestedScreenRect, Rectangle newExclusionRect,
			bool recalculate, bool preventLocationChange, DropDownRepositionInfo repositionInfo)
		{
			DropDownInfo info = Find(owner);

			if (info == null)
				return;

			info.OriginalRequestedScreenRect = newOriginalRequestedScreenRect;

			if (!newExclusionRect.IsEmpty)
				info.ExclusionScreenRect = newExclusionRect;

			if (repositionInfo != null)
				info.RepositionInfo = repositionInfo;

			Rectangle rect = newOriginalRequestedScreenRect;

			if (recalculate)
			{
				DropDownPosition actual;
				rect = CalculateDropRect(info.ExclusionScreenRect, newOriginalRequestedScreenRect, owner, info.Parameters.AlignRight,
					info.Parameters.DropDownPosition, info.RepositionInfo, out actual);
				info.ActualDropDownPosition = actual;
			}

			if (preventLocationChange)
				rect.Location = info.Window.Location;

			info.Window.Bounds = rect;
		}

		private static void EnsureClickFilter()
		{
			if (clickFilter != null)
				return;

			clickFilter = new ClickFilter();
			Application.AddMessageFilter(clickFilter);
		}

		private static void OnOwnerFormDeactivate(object sender, EventArgs e)
		{
			if (Form.ActiveForm is DropDownWindow || suspendAutoCloseUpCount > 0)
				return;

			for (int i = dropDowns.Count - 1; i >= 0; i--)
			{
				if (i >= dropDowns.Count || !dropDowns[i].Parameters.AutoCloseUp)
					continue;

				DropDownInfo info = dropDowns[i];

				if (info.Parameters.AutoCloseUpHandler != null)
					info.Parameters.AutoCloseUpHandler(new AutoCloseUpInfo(null, MouseButtons.None, true, false));

				Close(info);
			}
		}

		private static bool OnMouseDownAnywhere(Control clicked, MouseButtons button, bool nonClient)
		{
			if (dropDowns.Count == 0 || suspendAutoCloseUpCount > 0)
				return false;

			Point pt = Control.MousePosition;
			bool eat = false;
			bool keepOlder = false;

			for (int i = dropDowns.Count - 1; i >= 0; i--)
			{
				if (i >= dropDowns.Count)
					continue;

				DropDownInfo info = dropDowns[i];

				// A click inside a drop-down keeps it and those it was opened from.
				if (keepOlder || info.Hidden || info.Window.Bounds.Contains(pt) || IsInside(clicked, info.Window))
				{
					keepOlder = true;
					continue;
				}

				if (!info.Parameters.AutoCloseUp)
					continue;

				if (info.Parameters.IgnoreClicksInExclusionArea && info.ExclusionScreenRect.Contains(pt))
				{
					keepOlder = true;
					continue;
				}

				AutoCloseUpInfo closeUpInfo = new AutoCloseUpInfo(clicked, button, nonClient, info.Parameters.EatMouseMessageOnAutoCloseup);

				if (info.Parameters.AutoCloseUpHandler != null)
					info.Parameters.AutoCloseUpHandler(closeUpInfo);

				eat |= closeUpInfo.EatMouseMessage;
				Close(info);
			}

			return eat;
		}
	}
}
