using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Coordinates delayed closeups and a single pending dropdown on one shared timer, so a
	/// dropdown is never shown before the closeups queued ahead of it have run.
	/// </summary>
	internal class DropdownCloseupManager
	{		
		#region Memebers

		// This class is used to coordinate the display of dropdowns since we need to make
		// sure that certain closeups occur and dropdowns aren't displayed until they
		// have finished.
		private System.Windows.Forms.Timer					delayTimer;
		/// <summary>
		/// Only one dropdown can be pending; a newer request replaces the older one.
		/// </summary>
		private DropDownRequest                             pendingDropdownRequest;
		/// <summary>
		/// Each entry pairs a menu agent with the AllowToolbarCaptureRelease value captured when
		/// its closeup was requested, so it can be restored at the moment the closeup runs.
		/// </summary>
		private List<Tuple<MenuAgentBase, bool>>			pendingCloseups = new List<Tuple<MenuAgentBase, bool>>(3);
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager manager;

		#endregion Memebers

		#region CTor

		internal DropdownCloseupManager(
			UltraToolbarsManager manager)
		{
			this.manager = manager;
		}

		#endregion CTor

		#region Properties
		
		#region DelayTimer

		/// <summary>
		/// Created lazily and left disabled; StartTimer is what enables it.
		/// </summary>
		private Timer DelayTimer
		{
			get
			{
				if (this.delayTimer == null)
				{
					this.delayTimer = Utilities.CreateTimer();
					this.delayTimer.Enabled = false;
					this.delayTimer.Tick += new EventHandler(this.DelayTimerExpired);
				}
				return this.delayTimer;
			}
		}
		#endregion DelayTimer

		#endregion Properties

		#region Methods
		#region Public Methods

			#region AddCloseupRequest

		/// <summary>
		/// Queues a closeup at most once per agent. A duplicate request does not refresh the stored
		/// capture-release flag, but it still starts the timer if the timer is idle.
		/// </summary>
		internal void AddCloseupRequest(MenuAgentBase menuAgent)
		{
			bool exists = false;
			foreach (Tuple<MenuAgentBase, bool> tup in this.pendingCloseups)
			{
				if (tup.Item1.Equals(menuAgent))
				{
					exists = true;
					break;
				}
			}

			if (!exists)
				this.pendingCloseups.Add(new Tuple<MenuAgentBase, bool>(menuAgent, this.manager.AllowToolbarCaptureRelease));

			// Uses the 500 ms default. If the timer is already running, its interval is kept, so
			// this never lengthens or shortens a wait that is already in progress.
			this.StartTimer();
		}

			#endregion // AddCloseupRequest

			#region AddDropdownRequest

		/// <summary>
		/// Replaces any earlier pending dropdown. The agent's AutoDropDownDelay only takes effect
		/// if the timer is idle; otherwise the current interval is kept.
		/// </summary>
		internal void AddDropdownRequest(DropDownRequest dropdownRequest)
		{
			this.pendingDropdownRequest = dropdownRequest;

			this.StartTimer(dropdownRequest.menuAgent.AutoDropDownDelay);
		}
			#endregion AddDropdownRequest

			#region CancelPendingCloseup

		/// <summary>
		/// Removes only the first matching entry. Returning right after Remove keeps the foreach
		/// from going on over a list that has just changed.
		/// </summary>
		internal void CancelPendingCloseup(MenuAgentBase menuAgent)
		{
			foreach (Tuple<MenuAgentBase, bool> tup in this.pendingCloseups)
			{
				if (tup.Item1.Equals(menuAgent))
				{
					this.pendingCloseups.Remove(tup);
					return;
				}
			}
		}

			#endregion // CancelPendingCloseup

			#region CancelPendingDropdownRequest
		
		/// <summary>
		/// Leaves the timer running, so any queued closeups still happen when it fires.
		/// </summary>
		internal void CancelPendingDropdownRequest()
		{
			this.pendingDropdownRequest = null;
		}

		// MRU stuff
		internal void CancelPendingDropdownRequest(MenuAgentBase menuAgent)
		{
			if (this.pendingDropdownRequest != null && 
				this.pendingDropdownRequest.menuAgent == menuAgent)
			{
				this.pendingDropdownRequest = null;
			}
		}
			#endregion CancelPendingDropdownRequest

			#region ClearPendingRequests
		
		/// <summary>
		/// Stops the timer first so a tick cannot run the closeups a second time. Pending closeups
		/// run right away, and the pending dropdown is dropped without being shown.
		/// </summary>
		internal void ClearPendingRequests()
		{
			this.DelayTimer.Enabled = false;

			this.ProcessCloseups();
			
			this.pendingDropdownRequest = null;
		}

			#endregion ClearPendingRequests

			#region Dispose
		/// <summary>
		/// Unhooks the Tick handler before disposing, and nulls the field so the DelayTimer getter
		/// would build a fresh timer if it is used again.
		/// </summary>
		internal void Dispose()
		{            
			if (null != this.delayTimer)
			{
				delayTimer.Enabled = false;
				delayTimer.Tick -= new System.EventHandler(this.DelayTimerExpired);
				delayTimer.Dispose();
				delayTimer = null;
			}
		}
			#endregion Dispose

			#region IsCloseUpPending

		internal bool IsCloseUpPending(MenuAgentBase menuAgent)
		{
			foreach (Tuple<MenuAgentBase, bool> tup in this.pendingCloseups)
			{
				if (tup.Item1.Equals(menuAgent))
					return true;
			}

			return false;
		}
			#endregion IsCloseUpPending

			#region IsDropdownPending

		internal bool IsDropdownPending(MenuAgentBase menuAgent)
		{
			return this.pendingDropdownRequest != null && 
				this.pendingDropdownRequest.menuAgent == menuAgent;
		}

			#endregion IsDropdownPending

		#endregion Public Methods

			#region Private Methods

		#region DelayTimerExpired
		/// <summary>
		/// Runs once per start. The timer is disabled before any other work, so a closeup or
		/// dropdown that queues a new request restarts it.
		/// </summary>
		private void DelayTimerExpired(object source, EventArgs e)
		{
			// Ignores a tick that arrives after the timer was already turned off.
			if (!this.DelayTimer.Enabled)
				return;

			this.DelayTimer.Enabled = false;

			// There's a problem with a scenario where you move out of an item to trigger a closeup and then move
			// back into the area. Since the item is closing up we will keep the state for it until it closes up which
			// will keep the state as hot thanks to the fixes made in TFS43690. Normally, we close it up at this point 
			// since we enter an area where different item is. However, if we're in an item that is simply opening a
			// popup as the result of the auto-show dropdown -- e.g. toolbar dropdown, etc - then we won't cancel
			// the closeup as described above and we will simply cancel the dropdown and restore the state of the
			// items. We need to validate the current popup instead to make sure we're not simply continuing to
			// keep the popup open when we should be closing it up.
			//
			if (this.pendingCloseups.Count == 1)
			{
				// Any failure while checking the popup or the cursor is swallowed, and the code
				// falls through to the normal closeup path.
				try
				{
					// The Page container tool persists the container control that is in the 
					// tab content region of the popup. Also if the popup was closed when the 
					// top item was displayed but the item is no longer displayed then we don't
					// want to close up the popup.
					//
					PopupControlBase popup = this.manager.CurrentPopupControl;
					// Applies only when the single pending closeup belongs to the current popup
					// container.
					if (popup != null && popup.MenuAgent is PopupControlContainerAgent && popup.MenuAgent == this.pendingCloseups[0].Item1)
					{
						Point cursorPoint = Control.MousePosition;

						// ensure we get the parent form
						Control parentForm = null;
						// If FindForm throws, the popup itself is used instead.
						try
						{
							parentForm = ((Control)popup).FindForm();
						}
						catch
						{
						}

						if (parentForm == null)
							parentForm = popup;

						// make sure we have a valid control. for some reason we seemed to be able
						// to get a parent form that happened to be disposed
						if (parentForm == null || parentForm.IsDisposed || parentForm.Disposing)
							return;

						// The cursor is back inside the popup's form, so the popup stays open:
						// both the closeup and the pending dropdown are discarded.
						if (parentForm.RectangleToScreen(parentForm.ClientRectangle).Contains(cursorPoint))
						{
							((PopupControlContainerAgent)popup.MenuAgent).InvalidateParentMenuItem(true);
							this.pendingCloseups.Clear();
							this.pendingDropdownRequest = null;
							return;
						}
					}
				}
				catch
				{
				}
			}

			// close any that are marked as pending
			this.ProcessCloseups();
			
			// and display any pending dropdown
			// This check was occuring on the pending closeups but we should
			// check on the pending dropdown as well.
			//
			if (this.pendingDropdownRequest != null)
			{
				// Before we dropdown, we need to make sure it is not already
				// open.
				//
				if (!this.pendingDropdownRequest.menuAgent.IsOpen)
				{
					// KeyTips are not supported while other popups are showing.
					//
					if (this.manager.AreKeyTipsShown)
						this.manager.Ribbon.KeyTipManager.HideKeyTips();

					// The hard-coded false keeps the same position in the argument list that it
					// has in every call.
					this.pendingDropdownRequest.menuAgent.DropDown(this.pendingDropdownRequest.owningControl, 
						this.pendingDropdownRequest.point, 
						this.pendingDropdownRequest.exclusionRect, 
						this.pendingDropdownRequest.dropDownPosition, 
						false, 
						this.pendingDropdownRequest.closeIfAlreadyOpen,
						this.pendingDropdownRequest.alignRight,
						this.pendingDropdownRequest.autocloseDropdown,
						this.pendingDropdownRequest.splitMonitorAction,
						// Pass the prior setting.
                        this.pendingDropdownRequest.showMiniToolbar);
				}

				// Cleared whether or not the agent was already open, so a request is used at most
				// once.
				this.pendingDropdownRequest = null;
			}
			else
				this.manager.ImmediateToolTipDisplayMode = true;
		}
		#endregion DelayTimerExpired

		#region ProcessCloseups
		/// <summary>
		/// Runs the queued closeups in the order they were added, then empties the queue.
		/// </summary>
		private void ProcessCloseups()
		{
			// Make a copy because when we close it up it may attempt to cancel its own
			// closeup
			Tuple<MenuAgentBase, bool>[] closeupsToProcess = this.pendingCloseups.ToArray();
			foreach (Tuple<MenuAgentBase, bool> tup in closeupsToProcess)
			{
				// process the closeups
				
				// The Closeup method has a bool that lets the AllowToolbarCaptureRelease be overridden. The method below
				// just gets passed an arg so we need to set the property explicitly now.
				//
				bool temp = this.manager.AllowToolbarCaptureRelease;
				try
				{
					this.manager.AllowToolbarCaptureRelease = tup.Item2;
					tup.Item1.CloseDropDown(false);
				}
				finally
				{
					this.manager.AllowToolbarCaptureRelease = temp;
				}
			}

			// ...and clear the list
			this.pendingCloseups.Clear();
		}
		#endregion ProcessCloseups

		#region StartTimer
		private void StartTimer()
		{
			this.StartTimer(500);
		}
		/// <summary>
		/// Does nothing if the timer is already enabled, so the first request's delay decides when
		/// the timer fires.
		/// </summary>
		private void StartTimer(int delay)
		{
			if (!this.DelayTimer.Enabled)
			{
				this.DelayTimer.Interval = delay;
				this.DelayTimer.Enabled = true;
			}
		}
		#endregion StartTimer

		#endregion Private Methods

		#endregion Methods
	}
}
