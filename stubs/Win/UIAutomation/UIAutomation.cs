// Stand-in for the base library's UI Automation support. UI Automation is not part of Mono: this
// code compiles, and is followed through the code, but is not run there.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace Infragistics.Win.UIAutomation
{
	// An object that hands out a UI Automation provider for itself.
	public interface IProvideUIAutomation
	{
		IRawElementProviderFragment UIAutomationProvider { get; }
	}

	// An object that finds the provider of the element at a point of its control.
	public interface IAutomationProviderFromPoint
	{
		IRawElementProviderFragment AutomationProviderFromPoint(Point clientPoint);
	}
}

namespace Infragistics.Win.UIAutomation.Stubs
{
	// Describes one node of the UI Automation tree for an object (its context). The node's answers
	// come from the virtual methods; Provider is the provider built on them.
	public abstract partial class FragmentUIAProviderStub
	{
		private readonly object context;
		private IRawElementProviderFragment provider;

		protected FragmentUIAProviderStub(object context)
		{
			this.context = context;
		}

		public object Context
		{
			get { return this.context; }
		}

		public IRawElementProviderFragment Provider
		{
			get
			{
				if (this.provider == null)
					this.provider = (IRawElementProviderFragment)new FragmentProvider(this).GetTransparentProxy();

				return this.provider;
			}
		}

		protected virtual string CreateAutomationId()
		{
			return this.GetDefaultName();
		}

		protected virtual string GetDefaultName()
		{
			return this.context != null ? this.context.ToString() : null;
		}

		protected virtual bool GetIsEnabled()
		{
			return true;
		}

		protected virtual bool GetIsKeyboardFocusable()
		{
			return false;
		}

		protected virtual OrientationType GetOrientation()
		{
			return OrientationType.None;
		}

		public virtual ControlType GetControlType()
		{
			return ControlType.Custom;
		}

		public virtual Rectangle GetBoundingRectangle()
		{
			return Rectangle.Empty;
		}

		protected virtual Control GetMarshallingControl()
		{
			return null;
		}

		public virtual IRawElementProviderFragment GetParent()
		{
			return null;
		}

		public virtual IRawElementProviderFragmentRoot GetFragmentRoot()
		{
			IRawElementProviderFragment parent = this.GetParent();
			return parent != null ? parent.FragmentRoot : null;
		}

		protected virtual List<FragmentUIAProviderStub> GetOrderedChildStubList()
		{
			return new List<FragmentUIAProviderStub>();
		}

		public virtual IRawElementProviderFragment NavigateChildren(FragmentUIAProviderStub childStub, bool forward)
		{
			List<FragmentUIAProviderStub> children = this.GetOrderedChildStubList();
			if (children == null || children.Count == 0)
				return null;

			int index;
			if (childStub == null)
				index = forward ? 0 : children.Count - 1;
			else
			{
				index = children.IndexOf(childStub);
				if (index < 0)
					return null;

				index += forward ? 1 : -1;
			}

			return index >= 0 && index < children.Count && children[index] != null ? children[index].Provider : null;
		}

		public virtual object GetPropertyValue(int propertyId)
		{
			if (propertyId == AutomationElementIdentifiers.AutomationIdProperty.Id)
				return this.CreateAutomationId();
			if (propertyId == AutomationElementIdentifiers.NameProperty.Id)
				return this.GetDefaultName();
			if (propertyId == AutomationElementIdentifiers.ControlTypeProperty.Id)
				return this.GetControlType().Id;
			if (propertyId == AutomationElementIdentifiers.IsEnabledProperty.Id)
				return this.GetIsEnabled();
			if (propertyId == AutomationElementIdentifiers.IsKeyboardFocusableProperty.Id)
				return this.GetIsKeyboardFocusable();
			if (propertyId == AutomationElementIdentifiers.OrientationProperty.Id)
				return this.GetOrientation();

			return null;
		}

		private sealed class FragmentProvider : RealProxy
		{
			private readonly FragmentUIAProviderStub stub;

			internal FragmentProvider(FragmentUIAProviderStub stub)
				: base(typeof(IRawElementProviderFragment))
			{
				this.stub = stub;
			}

			internal static FragmentUIAProviderStub StubOf(IRawElementProviderFragment provider)
			{
				if (provider == null || !RemotingServices.IsTransparentProxy(provider))
					return null;

				FragmentProvider proxy = RemotingServices.GetRealProxy(provider) as FragmentProvider;
				return proxy != null ? proxy.stub : null;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Control control = this.stub.GetMarshallingControl();
				Func<object> answer = () => this.Answer(call.MethodName, call.Args);
				object result;

				try
				{
					result = control != null && control.IsHandleCreated && control.InvokeRequired
						? control.Invoke(answer)
						: answer();
				}
				catch (Exception e)
				{
					return new ReturnMessage(e, call);
				}

				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}

			private object Answer(string method, object[] args)
			{
				switch (method)
				{
					case "get_BoundingRectangle":
						Rectangle rect = this.stub.GetBoundingRectangle();
						Type rectType = typeof(IRawElementProviderFragment).GetProperty("BoundingRectangle").PropertyType;
						return Activator.CreateInstance(rectType, (double)rect.X, (double)rect.Y, (double)rect.Width, (double)rect.Height);
					case "get_FragmentRoot":
						return this.stub.GetFragmentRoot();
					case "GetRuntimeId":
						return new int[] { AutomationInteropProvider.AppendRuntimeId, this.stub.GetHashCode() };
					case "Navigate":
						return this.Navigate((NavigateDirection)args[0]);
					case "SetFocus":
						Control control = this.stub.GetMarshallingControl();
						if (control != null)
							control.Focus();
						return null;
					case "GetPropertyValue":
						return this.stub.GetPropertyValue((int)args[0]);
					case "get_ProviderOptions":
						return ProviderOptions.ServerSideProvider;
					case "Equals":
						return object.ReferenceEquals(this.GetTransparentProxy(), args[0]);
					case "GetHashCode":
						return this.stub.GetHashCode();
					case "GetType":
						return typeof(IRawElementProviderFragment);
					case "ToString":
						return this.stub.ToString();
				}

				// GetEmbeddedFragmentRoots, GetPatternProvider, HostRawElementProvider: none.
				return null;
			}

			private IRawElementProviderFragment Navigate(NavigateDirection direction)
			{
				switch (direction)
				{
					case NavigateDirection.Parent:
						return this.stub.GetParent();
					case NavigateDirection.FirstChild:
						return this.stub.NavigateChildren(null, true);
					case NavigateDirection.LastChild:
						return this.stub.NavigateChildren(null, false);
					case NavigateDirection.NextSibling:
					case NavigateDirection.PreviousSibling:
						FragmentUIAProviderStub parent = StubOf(this.stub.GetParent());
						return parent != null ? parent.NavigateChildren(this.stub, direction == NavigateDirection.NextSibling) : null;
				}

				return null;
			}
		}
	}
}
