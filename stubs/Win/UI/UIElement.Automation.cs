// Stand-in for the base library: UI Automation of elements (compiles; System.Windows.Automation is not run under Mono).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Automation.Provider;
using System.Windows.Forms;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win
{
	public abstract partial class UIElement
	{
		// True when the element stands for itself in the UI Automation tree.
		public virtual bool IsUiaElement
		{
			get { return false; }
		}

		// No field caches it: a field of a UI Automation type would stop the class loading under Mono.
		public IRawElementProviderFragment UIAutomationProvider
		{
			get { return this.CreateUIAutomationProvider(); }
		}

		protected virtual IRawElementProviderFragment CreateUIAutomationProvider()
		{
			return new UIElementUIAProviderStub(this).Provider;
		}

		// The node of an element; two stubs of one element are equal.
		public class UIElementUIAProviderStub : FragmentUIAProviderStub
		{
			public UIElementUIAProviderStub(UIElement element)
				: base(element)
			{
			}

			public UIElement UIElement
			{
				get { return (UIElement)this.Context; }
			}

			protected override string GetDefaultName()
			{
				object context = this.UIElement.PrimaryContext;
				return context != null ? context.ToString() : this.UIElement.GetType().Name;
			}

			protected override bool GetIsEnabled()
			{
				return this.UIElement.Enabled;
			}

			public override Rectangle GetBoundingRectangle()
			{
				Control control = this.UIElement.Control;

				if (control == null || !control.IsHandleCreated)
					return Rectangle.Empty;

				return control.RectangleToScreen(this.UIElement.Rect);
			}

			protected override Control GetMarshallingControl()
			{
				return this.UIElement.Control;
			}

			// The provider of the nearest ancestor that stands for itself, else the control's.
			public override IRawElementProviderFragment GetParent()
			{
				for (UIElement current = this.UIElement.Parent; current != null; current = current.Parent)
				{
					if (current.IsUiaElement)
						return current.UIAutomationProvider;
				}

				UIAutomation.IProvideUIAutomation owner = this.UIElement.Control as UIAutomation.IProvideUIAutomation;
				return owner != null ? owner.UIAutomationProvider : null;
			}

			// Stubs of the nearest descendants that stand for themselves, in order.
			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
			{
				List<FragmentUIAProviderStub> list = new List<FragmentUIAProviderStub>();
				AddChildStubs(this.UIElement, list);
				return list;
			}

			private static void AddChildStubs(UIElement element, List<FragmentUIAProviderStub> list)
			{
				if (element.childElementsCollection == null)
					return;

				foreach (UIElement child in element.childElementsCollection)
				{
					if (child != null && child.IsUiaElement)
						list.Add(new UIElementUIAProviderStub(child));
					else if (child != null)
						AddChildStubs(child, list);
				}
			}

			public override bool Equals(object obj)
			{
				UIElementUIAProviderStub other = obj as UIElementUIAProviderStub;
				return other != null && other.Context == this.Context;
			}

			public override int GetHashCode()
			{
				return this.Context.GetHashCode();
			}
		}

		// A stub built only to find an element's place among the children of another stub.
		public class UIElementUIAProviderStubNavigateChildrenWrapper : UIElementUIAProviderStub
		{
			public UIElementUIAProviderStubNavigateChildrenWrapper(UIElement element)
				: base(element)
			{
			}
		}
	}
}
