// Stand-in for the base library: the root element of a control; it hooks the control's paint, mouse, capture and size events itself.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	// The root element of the element tree drawn in a control. It hooks the control's events itself: the control forwards nothing (no paint, no mouse calls); it only creates this element and keeps it.
	public partial class ControlUIElementBase : UIElement
	{
		private static ControlUIElementBase controlElementWithMouseCapture;

		private Control control;
		private IUltraControl ultraControl;
		private UIElement elementWithMouseCapture;
		private UIElement lastElementEntered;
		private UIElement hoverElement;
		private bool hoverFired;
		private Timer hoverTimer;
		private bool releasingCapture;
		private Cursor originalCursor;
		private bool cursorChanged;

		public ControlUIElementBase(Control control, IUltraControl ultraControl)
			: base(null)
		{
			this.control = control;
			this.ultraControl = ultraControl;

			if (control == null)
				return;

			this.Rect = control.ClientRectangle;

			control.Paint += new PaintEventHandler(this.OnControlPaint);
			control.MouseDown += new MouseEventHandler(this.OnControlMouseDown);
			control.MouseUp += new MouseEventHandler(this.OnControlMouseUp);
			control.MouseMove += new MouseEventHandler(this.OnControlMouseMove);
			control.MouseLeave += new EventHandler(this.OnControlMouseLeave);
			control.MouseDoubleClick += new MouseEventHandler(this.OnControlMouseDoubleClick);
			control.MouseCaptureChanged += new EventHandler(this.OnControlMouseCaptureChanged);
			control.SizeChanged += new EventHandler(this.OnControlSizeChanged);
		}

		public override Control Control
		{
			get { return this.control; }
		}

		public IUltraControl UltraControl
		{
			get { return this.ultraControl; }
		}

		public UIElement ElementWithMouseCapture
		{
			get { return this.elementWithMouseCapture; }
		}

		public static ControlUIElementBase ControlElementWithMouseCapture
		{
			get { return controlElementWithMouseCapture; }
		}

		/// <summary>
		/// Fixed at false in this stub, so elements never see a print pass; in Infragistics this is
		/// true while the element tree is being drawn for printing.
		/// </summary>
		public bool IsPrint
		{
			get { return false; }
		}

		protected virtual ToolTipDisplayStyle DefaultToolTipDisplayStyle
		{
			get { return ToolTipDisplayStyle.Standard; }
		}

		protected virtual bool GetGlyphInfo(GlyphType glyphType, out GlyphInfoBase glyphInfo)
		{
			glyphInfo = null;
			return false;
		}

		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.control == null)
				return;

			if ((requestedProps & AppearancePropFlags.BackColor) != 0 && appearance.BackColor.IsEmpty)
			{
				appearance.BackColor = this.control.BackColor;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && appearance.ForeColor.IsEmpty)
			{
				appearance.ForeColor = this.control.ForeColor;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		public void Draw(Graphics graphics, Rectangle invalidRect)
		{
			if (this.Disposed)
				return;

			using (DrawCache drawCache = new DrawCache())
				this.DrawElement(graphics, invalidRect, drawCache);
		}

		private void OnControlPaint(object sender, PaintEventArgs e)
		{
			this.Draw(e.Graphics, e.ClipRectangle);
		}

		private void OnControlSizeChanged(object sender, EventArgs e)
		{
			this.Rect = this.control.ClientRectangle;
			this.DirtyChildElements(true);
		}

		public void CaptureMouseForElement(UIElement element)
		{
			if (element == null || this.control == null)
				return;

			if (this.elementWithMouseCapture == element)
				return;

			if (this.elementWithMouseCapture != null)
				this.TerminateCapture();

			if (controlElementWithMouseCapture != null && controlElementWithMouseCapture != this)
				controlElementWithMouseCapture.TerminateCapture();

			this.elementWithMouseCapture = element;
			controlElementWithMouseCapture = this;
			this.StopHover();

			this.releasingCapture = true;
			try
			{
				this.control.Capture = true;
			}
			finally
			{
				this.releasingCapture = false;
			}
		}

		public void TerminateCapture()
		{
			UIElement element = this.ReleaseCapture();

			if (element != null)
				element.RaiseCaptureAborted();
		}

		private UIElement ReleaseCapture()
		{
			UIElement element = this.elementWithMouseCapture;

			if (element == null)
				return null;

			this.elementWithMouseCapture = null;

			if (controlElementWithMouseCapture == this)
				controlElementWithMouseCapture = null;

			this.releasingCapture = true;
			try
			{
				if (this.control != null && this.control.Capture)
					this.control.Capture = false;
			}
			finally
			{
				this.releasingCapture = false;
			}

			return element;
		}

		private void OnControlMouseCaptureChanged(object sender, EventArgs e)
		{
			if (this.releasingCapture || this.elementWithMouseCapture == null || this.control.Capture)
				return;

			// Windows Forms also releases the capture on button up; checked after the message, a capture still held was lost.
			UIElement element = this.elementWithMouseCapture;

			if (this.control.IsHandleCreated)
				this.control.BeginInvoke(new MethodInvoker(delegate { this.AbortLostCapture(element); }));
			else
				this.AbortLostCapture(element);
		}

		private void AbortLostCapture(UIElement element)
		{
			if (this.elementWithMouseCapture == element && element != null && this.control != null && !this.control.Capture)
				this.TerminateCapture();
		}

		internal void OnElementDisposed(UIElement element)
		{
			if (this.elementWithMouseCapture == element)
				this.ReleaseCapture();

			if (this.lastElementEntered == element)
				this.lastElementEntered = null;

			if (this.hoverElement == element)
				this.StopHover();
		}

		protected virtual Point AdjustMousePosition(Point clientPt)
		{
			return clientPt;
		}

		protected virtual bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			return false;
		}

		private MouseEventArgs Adjust(MouseEventArgs e)
		{
			Point p = this.AdjustMousePosition(e.Location);

			if (p == e.Location)
				return e;

			return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
		}

		private void OnControlMouseDown(object sender, MouseEventArgs e)
		{
			if (this.Disposed)
				return;

			MouseEventArgs args = this.Adjust(e);
			MouseMessageInfo msgInfo = new MouseMessageInfo(args);

			this.StopHover();

			if (this.OnPreMouseDown(ref msgInfo))
				return;

			// The message may have been changed by OnPreMouseDown.
			if (msgInfo.X != args.X || msgInfo.Y != args.Y || msgInfo.Buttons != args.Button)
				args = new MouseEventArgs(msgInfo.Buttons, args.Clicks, msgInfo.X, msgInfo.Y, args.Delta);

			UIElement element = this.ElementFromPoint(args.Location);
			this.UpdateMouseOver(element);

			UIElement captureMouseForElement = null;

			for (UIElement current = element; current != null; current = current.Parent)
			{
				bool adjustableArea = current.GetAdjustableCursor(args.Location) != null;

				if (current.RaiseMouseDown(args, adjustableArea, ref captureMouseForElement))
					break;

				if (captureMouseForElement != null)
					break;
			}

			if (captureMouseForElement != null && !captureMouseForElement.Disposed)
				this.CaptureMouseForElement(captureMouseForElement);
		}

		private void OnControlMouseUp(object sender, MouseEventArgs e)
		{
			if (this.Disposed)
				return;

			MouseEventArgs args = this.Adjust(e);
			UIElement captured = this.elementWithMouseCapture;

			if (captured != null)
			{
				captured.RaiseMouseUp(args);

				if (this.elementWithMouseCapture == captured)
					this.ReleaseCapture();
			}
			else
			{
				for (UIElement current = this.ElementFromPoint(args.Location); current != null; current = current.Parent)
				{
					if (current.RaiseMouseUp(args))
						break;
				}
			}

			if (!this.Disposed)
				this.UpdateMouseOver(this.ElementFromPoint(args.Location));
		}

		private void OnControlMouseMove(object sender, MouseEventArgs e)
		{
			if (this.Disposed)
				return;

			MouseEventArgs args = this.Adjust(e);
			UIElement element = this.ElementFromPoint(args.Location);

			this.UpdateMouseOver(element);

			UIElement target = this.elementWithMouseCapture != null ? this.elementWithMouseCapture : element;

			if (target != null)
				target.RaiseMouseMove(args);

			this.UpdateCursor(this.elementWithMouseCapture != null ? this.elementWithMouseCapture : this.lastElementEntered, args.Location);

			if (this.elementWithMouseCapture == null)
				this.StartHover(this.lastElementEntered);
		}

		private void OnControlMouseLeave(object sender, EventArgs e)
		{
			if (this.Disposed)
				return;

			this.StopHover();

			if (this.elementWithMouseCapture == null)
				this.UpdateMouseOver(null);
		}

		private void OnControlMouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (this.Disposed)
				return;

			MouseEventArgs args = this.Adjust(e);
			UIElement element = this.ElementFromPoint(args.Location);

			if (element != null)
				element.RaiseDoubleClick(element.GetAdjustableCursor(args.Location) != null);
		}

		private void UpdateMouseOver(UIElement element)
		{
			UIElement old = this.lastElementEntered;

			if (old == element)
				return;

			this.lastElementEntered = element;

			for (UIElement current = old; current != null; current = current.Parent)
			{
				if (!current.Disposed && current.IsMouseOver && !IsSelfOrAncestor(current, element))
					current.RaiseMouseLeave();
			}

			List<UIElement> entered = new List<UIElement>();

			for (UIElement current = element; current != null; current = current.Parent)
			{
				if (!current.IsMouseOver)
					entered.Add(current);
			}

			for (int i = entered.Count - 1; i >= 0; i--)
			{
				if (!entered[i].Disposed)
					entered[i].RaiseMouseEnter();
			}
		}

		private static bool IsSelfOrAncestor(UIElement candidate, UIElement element)
		{
			for (UIElement current = element; current != null; current = current.Parent)
			{
				if (current == candidate)
					return true;
			}

			return false;
		}

		private void UpdateCursor(UIElement element, Point point)
		{
			Cursor cursor = null;

			for (UIElement current = element; current != null && cursor == null; current = current.Parent)
			{
				cursor = current.GetAdjustableCursor(point);

				if (cursor == null)
					cursor = current.Cursor;
			}

			if (cursor != null)
			{
				if (!this.cursorChanged)
				{
					this.originalCursor = this.control.Cursor;
					this.cursorChanged = true;
				}

				if (this.control.Cursor != cursor)
					this.control.Cursor = cursor;
			}
			else if (this.cursorChanged)
			{
				this.cursorChanged = false;
				this.control.Cursor = this.originalCursor;
			}
		}

		private void StartHover(UIElement element)
		{
			if (element == this.hoverElement && (this.hoverFired || (this.hoverTimer != null && this.hoverTimer.Enabled)))
				return;

			this.hoverElement = element;
			this.hoverFired = false;

			if (element == null)
			{
				this.StopHover();
				return;
			}

			if (this.hoverTimer == null)
			{
				this.hoverTimer = new Timer();
				this.hoverTimer.Tick += new EventHandler(this.OnHoverTimerTick);
			}

			this.hoverTimer.Interval = Math.Max(100, SystemInformation.MouseHoverTime);
			this.hoverTimer.Stop();
			this.hoverTimer.Start();
		}

		private void StopHover()
		{
			if (this.hoverTimer != null)
				this.hoverTimer.Stop();

			this.hoverElement = null;
			this.hoverFired = false;
		}

		private void OnHoverTimerTick(object sender, EventArgs e)
		{
			this.hoverTimer.Stop();
			this.hoverFired = true;

			if (this.Disposed || this.elementWithMouseCapture != null || this.control == null || this.control.IsDisposed)
				return;

			Point p = this.AdjustMousePosition(this.control.PointToClient(Control.MousePosition));

			for (UIElement current = this.ElementFromPoint(p); current != null; current = current.Parent)
			{
				if (current.RaiseWantsMouseHover())
				{
					current.RaiseMouseHover();
					break;
				}
			}
		}

		protected override void OnDispose()
		{
			this.ReleaseCapture();

			if (this.hoverTimer != null)
			{
				this.hoverTimer.Dispose();
				this.hoverTimer = null;
			}

			if (this.control != null)
			{
				this.control.Paint -= new PaintEventHandler(this.OnControlPaint);
				this.control.MouseDown -= new MouseEventHandler(this.OnControlMouseDown);
				this.control.MouseUp -= new MouseEventHandler(this.OnControlMouseUp);
				this.control.MouseMove -= new MouseEventHandler(this.OnControlMouseMove);
				this.control.MouseLeave -= new EventHandler(this.OnControlMouseLeave);
				this.control.MouseDoubleClick -= new MouseEventHandler(this.OnControlMouseDoubleClick);
				this.control.MouseCaptureChanged -= new EventHandler(this.OnControlMouseCaptureChanged);
				this.control.SizeChanged -= new EventHandler(this.OnControlSizeChanged);
			}

			base.OnDispose();
		}
	}
}
