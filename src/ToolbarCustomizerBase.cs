using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars.Design;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// What the toolbars manager asks of the object that customizes it (the runtime customize dialog
	/// or a design-time customizer) while it is in customize mode.
	/// </summary>
	internal interface IToolbarCustomizer : IDisposable
	{
		object SelectedObject { get; }
		bool AllowToolCustomization { get; }
		bool ExpandToolbarsToDisplayAllTools { get; }
		bool IsEnabled { get; }
		bool ShouldDisplayDesignerButtons { get; }
		bool ShouldDisplayRibbonAddButtons { get; }
		bool ShouldDisplayToolbarList { get; }
		IWin32Window DialogOwner { get; }

		void CloseToolContextMenus();
		void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt);
		void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition);
		void DisplayToolbarList(Point screenPt);
		void DragItemStart(DragItemType itemType);
		void DragItemEnd(DragItemType itemType);
		bool IsCustomizeDialogHandle(IntPtr handle);
		bool IsPointInCurrentOpenSubForm(Point screenPt);
		bool IsPointOverCustomizer(Point screenPt);
		bool IsPointOverPopupMenu(Point screenPt);
		void OnApplicationMenuButtonClicked();
		void OnContextualTabGroupClicked(ContextualTabGroup group);
		void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned);
		void OnExitCustomizeMode();
		void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter);
		void OnGalleryGroupClicked(GalleryToolItemGroup group);
		void OnGalleryItemClicked(GalleryToolItem item);
		void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint);
		void OnRibbonGroupClicked(RibbonGroup group);
		void OnTabClicked(RibbonTab tab);
		void OnToolbarClicked(UltraToolbarBase toolbar);
		void OnToolbarsManagerInitialized(UltraToolbarsManager manager);
		bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement);
		bool ShouldDisplayNewToolPlaceHolder(object toolsOwner);
		DialogResult ShowDialog(Form form);
	}

	/// <summary>
	/// Told when the new tool or existing tool dialogs have added tools.
	/// </summary>
	internal interface IToolAddedNotification
	{
		void OnNewToolAdded(IToolBaseDesignerInfo tool);
		void OnExistingToolsInserted(IToolsCollectionBaseDesignerInfo destination);
	}

	/// <summary>
	/// Shows the customizer's context menus (new tool, tool, toolbar list) and routes keys to them.
	/// </summary>
	internal interface IToolbarCustomizerUIProvider
	{
		bool IsDisposed { get; }
		bool HasOpenPopup { get; }
		IUltraToolbarsManagerDesignerInfo ManagerBeingDesigned { get; }
		IToolBaseDesignerInfo ToolBeingEdited { get; }
		INewToolPlaceHolderToolDesignerInfo PlaceHolder { get; }
		bool IsDesignMode { get; }

		void CloseToolContextMenus();
		void Dispose();
		void DisplayNewToolContextMenu(INewToolPlaceHolderToolDesignerInfo placeHolder, Point screenPt);
		void DisplayToolContextMenu(IToolBaseDesignerInfo tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition);
		void DisplayToolbarList(Point screenPt);
		bool IsPointOverPopupMenu(Point screenPt);
		bool ProcessEscapeKey(bool passToPopupContainer, bool ensureFormIsActive);
		bool ProcessNavigationKey(Keys keyCode, bool passToPopupContainer, bool ensureFormIsActive);
	}

	/// <summary>
	/// The common part of the customizers: the context menus through the UI provider, the keyboard hook
	/// that steers those menus while customizing, and the defaults of what customize mode shows.
	/// </summary>
	internal abstract class ToolbarCustomizerBase : IToolbarCustomizer, IToolAddedNotification
	{
		private KeyboardHook keyboardHook;
		private bool isDisposed;

		#region Abstract

		/// <summary>The manager in customize mode.</summary>
		protected internal abstract UltraToolbarsManager ManagerBeingDesigned { get; }

		/// <summary>The control that takes the mouse capture while customizing (the dialog or its stand-in form).</summary>
		protected abstract Control ControlToReceiveCapture { get; }

		/// <summary>Shows the context menus; created by the derived class.</summary>
		protected abstract IToolbarCustomizerUIProvider InternalManager { get; }

		public abstract object SelectedObject { get; }

		public abstract void OnNewToolAdded(IToolBaseDesignerInfo tool);

		public abstract void OnExistingToolsInserted(IToolsCollectionBaseDesignerInfo destination);

		public abstract bool ShouldDisplayInsertionPoint(ToolBase tool, UIElement toolElement);

		#endregion //Abstract

		#region Properties

		public bool IsDisposed
		{
			get { return this.isDisposed; }
		}

		public virtual bool AllowToolCustomization
		{
			get { return true; }
		}

		public virtual bool ExpandToolbarsToDisplayAllTools
		{
			get { return false; }
		}

		/// <summary>False once disposed; derived customizers also turn it off while another modal form is in front.</summary>
		public virtual bool IsEnabled
		{
			get { return !this.isDisposed; }
		}

		public virtual bool ShouldDisplayDesignerButtons
		{
			get { return false; }
		}

		public virtual bool ShouldDisplayRibbonAddButtons
		{
			get { return this.ShouldDisplayDesignerButtons; }
		}

		public virtual bool ShouldDisplayToolbarList
		{
			get { return false; }
		}

		/// <summary>The window that owns the dialogs and message boxes the customizer opens.</summary>
		public virtual IWin32Window DialogOwner
		{
			get { return this.ControlToReceiveCapture; }
		}

		#endregion //Properties

		#region Context menus

		public void CloseToolContextMenus()
		{
			IToolbarCustomizerUIProvider provider = this.InternalManager;

			if (provider != null && !provider.IsDisposed)
				provider.CloseToolContextMenus();
		}

		public virtual void DisplayNewToolContextMenu(NewToolPlaceHolderTool placeHolder, Point screenPt)
		{
			if (this.InternalManager != null)
				this.InternalManager.DisplayNewToolContextMenu(placeHolder, screenPt);
		}

		public virtual void DisplayToolContextMenu(ToolBase tool, Point pt, Rectangle exclusionRect, DropDownPosition dropdownPosition)
		{
			if (tool != null && this.InternalManager != null)
				this.InternalManager.DisplayToolContextMenu(tool, pt, exclusionRect, dropdownPosition);
		}

		public virtual void DisplayToolbarList(Point screenPt)
		{
			if (this.ShouldDisplayToolbarList && this.InternalManager != null)
				this.InternalManager.DisplayToolbarList(screenPt);
		}

		public bool IsPointOverPopupMenu(Point screenPt)
		{
			return this.InternalManager != null && this.InternalManager.IsPointOverPopupMenu(screenPt);
		}

		#endregion //Context menus

		#region Hit tests

		public virtual bool IsCustomizeDialogHandle(IntPtr handle)
		{
			Control control = this.ControlToReceiveCapture;

			return control != null && control.IsHandleCreated && control.Handle == handle;
		}

		public virtual bool IsPointInCurrentOpenSubForm(Point screenPt)
		{
			return false;
		}

		public virtual bool IsPointOverCustomizer(Point screenPt)
		{
			Control control = this.ControlToReceiveCapture;

			return control != null && control.IsHandleCreated && control.Visible &&
				control.RectangleToScreen(control.ClientRectangle).Contains(screenPt);
		}

		public virtual bool ShouldDisplayNewToolPlaceHolder(object toolsOwner)
		{
			return false;
		}

		#endregion //Hit tests

		#region Notifications

		/// <summary>A drag of a tool or toolbar begins: the open context menus close and the mouse is captured until DragItemEnd.</summary>
		public virtual void DragItemStart(DragItemType itemType)
		{
			this.CloseToolContextMenus();

			Control control = this.ControlToReceiveCapture;

			if (control != null)
				control.Capture = true;
		}

		public virtual void DragItemEnd(DragItemType itemType)
		{
			Control control = this.ControlToReceiveCapture;

			if (control != null && control.Capture)
				control.Capture = false;
		}

		/// <summary>The manager entered customize mode: keys are watched from now on so they can steer the context menus.</summary>
		public virtual void OnEnterCustomizeMode(UltraToolbarsManager managerBeingDesigned)
		{
			if (this.keyboardHook == null)
			{
				this.keyboardHook = new KeyboardHook();
				this.keyboardHook.KeyboardEvent += new KeyHookEventHandler(this.OnKeyboardHookCallback);
				this.keyboardHook.Install();
			}
		}

		public virtual void OnExitCustomizeMode()
		{
			this.CloseToolContextMenus();
			this.RemoveKeyboardHook();
		}

		public virtual void OnToolbarsManagerInitialized(UltraToolbarsManager manager)
		{
			this.CloseToolContextMenus();
		}

		/// <summary>A tool was picked on a toolbar while customizing: it becomes the tool being customized.</summary>
		public virtual void OnNewCustomizeToolSelected(ToolBase tool, Point mousePoint)
		{
			UltraToolbarsManager manager = this.ManagerBeingDesigned;

			if (manager != null)
				manager.ToolBeingCustomized = tool;
		}

		// The clicks on the other parts are recorded by the derived customizers.
		public virtual void OnApplicationMenuButtonClicked() { }
		public virtual void OnContextualTabGroupClicked(ContextualTabGroup group) { }
		public virtual void OnGalleryFilterClicked(GalleryToolItemGroupFilter filter) { }
		public virtual void OnGalleryGroupClicked(GalleryToolItemGroup group) { }
		public virtual void OnGalleryItemClicked(GalleryToolItem item) { }
		public virtual void OnRibbonGroupClicked(RibbonGroup group) { }
		public virtual void OnTabClicked(RibbonTab tab) { }
		public virtual void OnToolbarClicked(UltraToolbarBase toolbar) { }

		public virtual DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(this.DialogOwner);
		}

		#endregion //Notifications

		#region Keyboard hook

		/// <summary>
		/// Called for each key press and release while customizing. Escape cancels a tool drag or closes the
		/// open context menu (else the open menu), and the navigation keys move through it.
		/// </summary>
		protected virtual void OnKeyboardHookCallback(object sender, KeyHookEventArgs e)
		{
			if (!this.ShouldProcessKeyHookMessage(e) || e.EventType != KeyEventType.KeyDown)
				return;

			IToolbarCustomizerUIProvider provider = this.InternalManager;
			Keys keyCode = e.KeyData & Keys.KeyCode;

			// Escape during a tool drag cancels the drag: the tool stays where it was.
			if (keyCode == Keys.Escape && this.ManagerBeingDesigned.ToolBeingDragged != null)
			{
				this.ManagerBeingDesigned.DragToolCancelled();
				e.Handled = true;
				return;
			}

			// Escape with no context menu open closes the manager's menu opened last (a press on a menu tool opened it).
			if (keyCode == Keys.Escape && (provider == null || !provider.HasOpenPopup) && this.ManagerBeingDesigned.PopupManager.IsAnyPopupOpen)
			{
				this.ManagerBeingDesigned.PopupManager.CloseLastPopup();
				e.Handled = true;
				return;
			}

			if (provider == null || !provider.HasOpenPopup)
				return;

			if (keyCode == Keys.Escape)
				e.Handled = provider.ProcessEscapeKey(false, false);
			else
				e.Handled = provider.ProcessNavigationKey(keyCode, false, false);
		}

		/// <summary>Keys are processed only while the customizer is enabled and its manager is customizing.</summary>
		protected bool ShouldProcessKeyHookMessage(KeyHookEventArgs e)
		{
			UltraToolbarsManager manager = this.ManagerBeingDesigned;

			return !e.Handled && this.IsEnabled && manager != null && manager.Customizing;
		}

		private void RemoveKeyboardHook()
		{
			if (this.keyboardHook != null)
			{
				this.keyboardHook.KeyboardEvent -= new KeyHookEventHandler(this.OnKeyboardHookCallback);
				this.keyboardHook.Dispose();
				this.keyboardHook = null;
			}
		}

		#endregion //Keyboard hook

		public virtual void Dispose()
		{
			this.isDisposed = true;
			this.RemoveKeyboardHook();
		}
	}
}
