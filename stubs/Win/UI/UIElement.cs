// Stand-in for the base library: the base of every UI element (tree, rect, layout, hit testing, mouse, plain drawing).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	// Handler of the events an element raises.
	public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

	// Event data naming an element.
	public partial class UIElementEventArgs : EventArgs
	{
		private UIElement element;

		public UIElementEventArgs(UIElement element)
		{
			this.element = element;
		}

		public UIElement Element
		{
			get { return this.element; }
		}
	}

	// Base class of the elements that make up the look of a control: a rectangle with a parent, child elements, an appearance, borders, and mouse handling.
	public abstract partial class UIElement : IDisposable
	{
		protected UIElement parentElement;

		protected UIElementsCollection childElementsCollection;

		private Rectangle rect;
		private object primaryContext;
		private bool childElementsDirty = true;
		private bool disposed;
		private bool enabled = true;
		private bool mouseOver;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.None;

		// Adjustment (resize by drag) in progress: the screen point where it began.
		internal bool adjusting;
		internal Point adjustmentStartPoint;

		protected UIElement(UIElement parent)
		{
			this.parentElement = parent;
		}

		public UIElement Parent
		{
			get { return this.parentElement; }
		}

		protected void SetParent(UIElement parent)
		{
			this.parentElement = parent;
		}

		public UIElementsCollection ChildElements
		{
			get
			{
				if (this.childElementsCollection == null)
					this.childElementsCollection = new UIElementsCollection(this.ChildElementArrayCapacity);

				return this.childElementsCollection;
			}
		}

		protected virtual int ChildElementArrayCapacity
		{
			get { return 4; }
		}

		public ControlUIElementBase ControlElement
		{
			get
			{
				UIElement element = this;

				while (element.parentElement != null)
					element = element.parentElement;

				return element as ControlUIElementBase;
			}
		}

		public virtual Control Control
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;

				return controlElement != null ? controlElement.Control : null;
			}
		}

		public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool exactMatch)
		{
			return ExtractExistingElement(elements, type, exactMatch, null);
		}

		// Takes out of the list and returns an element of the type (exactly, when exactMatch) and, when given, of the primary context;
		// never one added to the list during the positioning pass under way.
		public static UIElement ExtractExistingElement(ArrayList elements, Type type, bool exactMatch, object context)
		{
			if (elements == null || type == null)
				return null;

			UIElementsCollection collection = elements as UIElementsCollection;

			for (int i = 0; i < elements.Count; i++)
			{
				UIElement element = elements[i] as UIElement;

				if (element == null || (collection != null && collection.AddedDuringPass(element)))
					continue;

				bool typeMatches = exactMatch ? element.GetType() == type : type.IsInstanceOfType(element);

				if (!typeMatches)
					continue;

				if (context != null && element.PrimaryContext != context)
					continue;

				elements.RemoveAt(i);
				return element;
			}

			return null;
		}

		public UIElement GetAncestor(Type type)
		{
			for (UIElement element = this.parentElement; element != null; element = element.parentElement)
			{
				if (type.IsInstanceOfType(element))
					return element;
			}

			return null;
		}

		public UIElement GetDescendant(Type type)
		{
			return this.GetDescendant(type, (object[])null);
		}

		public UIElement GetDescendant(Type type, object context)
		{
			return this.GetDescendant(type, context != null ? new object[] { context } : null);
		}

		public UIElement GetDescendant(Type type, object[] contexts)
		{
			this.VerifyChildElements();

			if (this.childElementsCollection == null)
				return null;

			foreach (UIElement child in this.childElementsCollection)
			{
				if (child == null)
					continue;

				if (type.IsInstanceOfType(child) && child.HasContexts(contexts))
					return child;

				if (!child.ContinueDescendantSearch(type, contexts))
					continue;

				UIElement found = child.GetDescendant(type, contexts);

				if (found != null)
					return found;
			}

			return null;
		}

		private bool HasContexts(object[] contexts)
		{
			if (contexts == null)
				return true;

			foreach (object context in contexts)
			{
				if (context != null && this.GetContext(context.GetType(), true) != context)
					return false;
			}

			return true;
		}

		// False keeps GetDescendant out of this element's children.
		protected virtual bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			return true;
		}

		public object PrimaryContext
		{
			get { return this.primaryContext; }
			set { this.primaryContext = value; }
		}

		public object GetContext()
		{
			return this.primaryContext;
		}

		public object GetContext(Type type)
		{
			return this.GetContext(type, true);
		}

		public virtual object GetContext(Type type, bool checkParentElementContexts)
		{
			if (type == null)
				return this.primaryContext;

			if (type.IsInstanceOfType(this.primaryContext))
				return this.primaryContext;

			if (checkParentElementContexts && this.parentElement != null)
				return this.parentElement.GetContext(type, true);

			return null;
		}

		public Rectangle Rect
		{
			get { return this.rect; }
			set
			{
				if (this.rect == value)
					return;

				Rectangle old = this.rect;
				this.rect = value;

				if (old.Size == value.Size && this.childElementsCollection != null)
					this.OffsetChildren(value.X - old.X, value.Y - old.Y);
				else
					this.childElementsDirty = true;
			}
		}

		private void OffsetChildren(int dx, int dy)
		{
			foreach (UIElement child in this.childElementsCollection)
			{
				if (child == null)
					continue;

				Rectangle r = child.rect;
				r.Offset(dx, dy);
				child.rect = r;

				if (child.childElementsCollection != null)
					child.OffsetChildren(dx, dy);
			}
		}

		public virtual Rectangle RectInsideBorders
		{
			get
			{
				UIElementBorderWidths widths = DrawUtility.CalculateBorderWidths(this.BorderStyle, this.BorderSides);
				Rectangle r = this.rect;

				r.X += widths.Left;
				r.Y += widths.Top;
				r.Width = Math.Max(0, r.Width - widths.Left - widths.Right);
				r.Height = Math.Max(0, r.Height - widths.Top - widths.Bottom);
				return r;
			}
		}

		public virtual UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; }
		}

		public virtual Border3DSide BorderSides
		{
			get { return Border3DSide.All; }
		}

		public virtual Region Region
		{
			get
			{
				if (DrawUtility.IsRoundedBorderStyle(this.BorderStyle))
					return DrawUtility.CreateBorderRegion(this.rect, this.BorderStyle);

				return null;
			}
		}

		protected virtual bool ClipSelf
		{
			get { return false; }
		}

		// Lays out the children; the current ones are still in ChildElements for reuse.
		protected virtual void PositionChildElements()
		{
		}

		public void DirtyChildElements()
		{
			this.DirtyChildElements(true);
		}

		public virtual void DirtyChildElements(bool invalidate)
		{
			this.MarkSubtreeDirty();

			if (invalidate)
				this.Invalidate();
		}

		private void MarkSubtreeDirty()
		{
			this.childElementsDirty = true;

			if (this.childElementsCollection == null)
				return;

			foreach (UIElement child in this.childElementsCollection)
			{
				if (child != null)
					child.MarkSubtreeDirty();
			}
		}

		public void VerifyChildElements()
		{
			this.VerifyChildElements(false);
		}

		private void PositionChildren()
		{
			UIElementsCollection old = this.ChildElements;
			ArrayList outer = old.StartNotingAdds();
			ArrayList added;

			try
			{
				this.PositionChildElements();
			}
			finally
			{
				added = old.EndNotingAdds(outer);
			}

			if (this.childElementsCollection == old || added.Count == 0)
				return;

			UIElementsCollection current = this.ChildElements;

			foreach (object element in added)
			{
				if (old.Contains(element) && !current.Contains(element))
					current.Add(element);
			}
		}

		public void VerifyChildElements(bool recursive)
		{
			if (this.disposed)
				return;

			if (this.childElementsDirty)
			{
				this.childElementsDirty = false;
				this.PositionChildren();
			}

			if (recursive && this.childElementsCollection != null)
			{
				foreach (UIElement child in this.childElementsCollection.ToElementArray())
				{
					if (child != null)
						child.VerifyChildElements(true);
				}
			}
		}

		public virtual bool Enabled
		{
			get
			{
				if (!this.enabled)
					return false;

				if (this.parentElement != null)
					return this.parentElement.Enabled;

				Control control = this.Control;
				return control == null || control.Enabled;
			}
			set { this.enabled = value; }
		}

		public bool IsMouseOver
		{
			get { return this.mouseOver; }
		}

		internal void SetMouseOver(bool value)
		{
			this.mouseOver = value;
		}

		public bool Disposed
		{
			get { return this.disposed; }
		}

		public virtual bool AreTouchMetricsEnabled
		{
			get
			{
				ControlUIElementBase controlElement = this.ControlElement;

				return controlElement != null && controlElement != this && controlElement.AreTouchMetricsEnabled;
			}
		}

		public virtual UIRole UIRole
		{
			get { return null; }
		}

		public virtual ComponentRole ComponentRole
		{
			get { return null; }
		}

		public virtual Cursor Cursor
		{
			get { return null; }
		}

		public void Invalidate()
		{
			this.Invalidate(false);
		}

		public void Invalidate(bool update)
		{
			Control control = this.Control;

			if (control == null || control.IsDisposed || !control.IsHandleCreated)
				return;

			control.Invalidate(Rectangle.Inflate(this.rect, 1, 1));

			if (update)
				control.Update();
		}

		public UIElement ElementFromPoint(Point point)
		{
			return this.ElementFromPoint(point, false, UIElementInputType.Default);
		}

		public UIElement ElementFromPoint(Point point, bool ignoreDisabledElements, UIElementInputType inputType)
		{
			if (this.disposed || !this.rect.Contains(point))
				return null;

			if (ignoreDisabledElements && !this.Enabled)
				return null;

			this.VerifyChildElements();

			if (this.childElementsCollection != null)
			{
				// The last child is drawn last, so it is on top.
				for (int i = this.childElementsCollection.Count - 1; i >= 0; i--)
				{
					UIElement child = this.childElementsCollection[i];

					if (child == null)
						continue;

					UIElement found = child.ElementFromPoint(point, ignoreDisabledElements, inputType);

					if (found != null)
						return found;
				}
			}

			return this;
		}

		// Return true when handled (the parents are then not called); set captureMouseForElement to get the mouse until release.
		protected virtual bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			if (adjustableArea && this.CanStartAdjustment(e))
			{
				captureMouseForElement = this;
				this.adjusting = true;
				this.adjustmentStartPoint = Control.MousePosition;
				return true;
			}

			return false;
		}

		protected virtual bool OnMouseUp(MouseEventArgs e)
		{
			if (this.adjusting)
			{
				this.adjusting = false;
				Point p = Control.MousePosition;
				this.OnElementAdjusted(new Point(p.X - this.adjustmentStartPoint.X, p.Y - this.adjustmentStartPoint.Y));
				return true;
			}

			return false;
		}

		protected virtual void OnMouseMove(MouseEventArgs e)
		{
			if (this.adjusting)
			{
				Point p = Control.MousePosition;
				this.OnElementAdjusting(new Point(p.X - this.adjustmentStartPoint.X, p.Y - this.adjustmentStartPoint.Y));
			}
		}

		protected virtual void OnMouseEnter()
		{
		}

		protected virtual void OnMouseLeave()
		{
		}

		protected virtual void OnMouseHover()
		{
		}

		protected virtual bool WantsMouseHoverNotification
		{
			get { return false; }
		}

		protected virtual void OnDoubleClick(bool adjustableArea)
		{
			if (this.parentElement != null)
				this.parentElement.OnDoubleClick(false);
		}

		protected virtual void OnCaptureAborted()
		{
			this.adjusting = false;
		}

		public virtual Cursor GetAdjustableCursor(Point point)
		{
			return null;
		}

		protected virtual bool CanStartAdjustment(MouseEventArgs e)
		{
			return e.Button == MouseButtons.Left;
		}

		protected virtual void OnElementAdjusting(Point delta)
		{
		}

		protected virtual void OnElementAdjusted(Point delta)
		{
		}

		// Entry points for the root element's routing (the On... members are protected).
		internal bool RaiseMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			return this.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		internal bool RaiseMouseUp(MouseEventArgs e)
		{
			return this.OnMouseUp(e);
		}

		internal void RaiseMouseMove(MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		internal void RaiseMouseEnter()
		{
			this.mouseOver = true;
			this.OnMouseEnter();
		}

		internal void RaiseMouseLeave()
		{
			this.mouseOver = false;
			this.OnMouseLeave();
		}

		internal void RaiseMouseHover()
		{
			this.OnMouseHover();
		}

		internal bool RaiseWantsMouseHover()
		{
			return this.WantsMouseHoverNotification;
		}

		internal void RaiseDoubleClick(bool adjustableArea)
		{
			this.OnDoubleClick(adjustableArea);
		}

		internal void RaiseCaptureAborted()
		{
			this.OnCaptureAborted();
		}

		// Fills the requested properties and clears their flags; the base asks the parent for the inherited ones.
		protected virtual void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (this.parentElement == null)
				return;

			AppearancePropFlags inherited = requestedProps & (AppearancePropFlags.ForeColor | AppearancePropFlags.FontData |
				AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign |
				AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign);

			if (inherited == 0)
				return;

			AppearancePropFlags others = requestedProps & ~inherited;
			this.parentElement.InitAppearance(ref appearance, ref inherited);
			requestedProps = others | inherited;
		}

		public void DrawElement(Graphics graphics, Rectangle invalidRect, DrawCache drawCache)
		{
			if (this.disposed || this.rect.Width <= 0 || this.rect.Height <= 0 || !this.rect.IntersectsWith(invalidRect))
				return;

			this.VerifyChildElements();

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.AllRenderAndCursor;
			this.InitAppearance(ref appearance, ref requestedProps);

			UIElementDrawParams drawParams = new UIElementDrawParams(this, graphics, invalidRect, appearance, drawCache);

			Region oldClip = null;
			if (this.ClipSelf)
			{
				oldClip = graphics.Clip;
				graphics.IntersectClip(this.rect);
			}

			try
			{
				if (!this.DrawTheme(ref drawParams))
				{
					this.DrawBackColor(ref drawParams);
					this.DrawImageBackground(ref drawParams);
					this.DrawBorders(ref drawParams);
				}

				this.DrawImage(ref drawParams);
				this.DrawForeground(ref drawParams);

				if (this.childElementsCollection != null)
				{
					// A copy, so drawing that repositions does not disturb the loop.
					UIElement[] children = this.childElementsCollection.ToElementArray();

					foreach (UIElement child in children)
					{
						if (child != null)
							child.DrawElement(graphics, invalidRect, drawCache);
					}
				}

				this.DrawFocus(ref drawParams);
				this.OnAfterDraw(ref drawParams);
			}
			finally
			{
				if (oldClip != null)
				{
					graphics.Clip = oldClip;
					oldClip.Dispose();
				}
			}
		}

		protected virtual bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			return false;
		}

		protected virtual void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBackColor(this.rect);
		}

		protected virtual void DrawImageBackground(ref UIElementDrawParams drawParams)
		{
			Image image = drawParams.AppearanceData.ImageBackground;

			if (image != null)
				drawParams.Graphics.DrawImage(image, this.rect);
		}

		protected virtual void DrawImage(ref UIElementDrawParams drawParams)
		{
		}

		protected virtual void DrawBorders(ref UIElementDrawParams drawParams)
		{
			drawParams.DrawBorders(this.BorderStyle, this.BorderSides);
		}

		protected virtual void DrawForeground(ref UIElementDrawParams drawParams)
		{
		}

		protected virtual void DrawFocus(ref UIElementDrawParams drawParams)
		{
		}

		protected virtual void OnAfterDraw(ref UIElementDrawParams drawParams)
		{
		}

		public virtual bool IsAccessibleElement
		{
			get { return false; }
		}

		public virtual AccessibleObject AccessibilityInstance
		{
			get { return null; }
		}

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;

			ControlUIElementBase controlElement = this.ControlElement;
			if (controlElement != null && controlElement != this)
				controlElement.OnElementDisposed(this);

			this.OnDispose();

			if (this.childElementsCollection != null)
			{
				foreach (UIElement child in this.childElementsCollection.ToElementArray())
				{
					if (child != null)
						child.Dispose();
				}

				this.childElementsCollection.Clear();
			}
		}

		protected virtual void OnDispose()
		{
		}
	}
}
