/*
 * Exposes a ribbon group's dialog box launcher button to the key tip system by adapting a
 * ButtonTool and its RibbonGroup to IKeyTipProvider. Caption, enabled state and key tip text come
 * from the tool, while visibility and screen position come from the launcher UI element found
 * under the group's element. Activation first moves the ribbon's nested focus to the launcher,
 * then hands off to the tool.
 */
using System;
using Infragistics.Win.UltraWinToolbars.Shared;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    internal class DialogBoxLauncherKeyTipProvider : IKeyTipProvider
    {
        #region Member Variables

        /// <summary>
        /// Both fields are set only by the constructor and are read by every member without null
        /// checks.
        /// </summary>
        private ButtonTool dialogBoxLauncherTool = null;
        private RibbonGroup group = null;

        #endregion Member Variables

        #region Constructor
        public DialogBoxLauncherKeyTipProvider(ButtonTool dialogBoxLauncherTool, RibbonGroup group)
        {
            this.dialogBoxLauncherTool = dialogBoxLauncherTool;
            this.group = group;
        }
        #endregion Constructor

        #region IKeyTipProvider

        bool IKeyTipProvider.Activate()
        {
            // Focus moves to the group's launcher item before the tool's activation runs, and the
            // tool's result is what the key tip system receives.
            this.group.Ribbon.SetNestedItemWithFocus(new RibbonItem(RibbonItemType.RibbonGroupDialogBoxLauncher, this.group), false);
            return this.dialogBoxLauncherTool.OnKeyTipActivate();
        }

        ContentAlignment IKeyTipProvider.Alignment
        {
            get { return ContentAlignment.MiddleCenter; }
        }

        string IKeyTipProvider.AutoGeneratePrefix
        {
            get { return null; }
        }

        string IKeyTipProvider.Caption
        {
            get { return this.dialogBoxLauncherTool.CaptionResolved; }
        }

        bool IKeyTipProvider.DeactivateParentContainersOnActivate
        {
            get { return true; }
        }

        bool IKeyTipProvider.Equals(IKeyTipProvider provider)
        {
            // Reference equality, so two providers wrapping the same tool and group still compare
            // unequal.
            return this == provider;
        }

        IKeyTipContainer IKeyTipProvider.GetContainer()
        {
            // must return null if it has it's own container
            return null;
        }

        bool IKeyTipProvider.IsEnabled
        {
            get { return this.dialogBoxLauncherTool.EnabledResolved; }
        }

        bool IKeyTipProvider.IsVisible
        {
            // The launcher element is found only when the group currently has a
            // RibbonGroupUIElement, so no key tip shows while the group is not displayed.
            get { return this.DialogLauncherUIElement != null; }
        }

        string IKeyTipProvider.KeyTipValue
        {
            get { return this.dialogBoxLauncherTool.KeyTipResolvedInternal; }
        }

        Point IKeyTipProvider.Location
        {
            get
            {
                // since the keytip is active the DialogLauncherUIElement should never be null
                UIElement dialogLauncher = this.DialogLauncherUIElement;
                if (null == dialogLauncher)
                    return Point.Empty;

                // The launcher's client rectangle is converted to screen coordinates because key
                // tips are positioned on screen.
                Rectangle dialogLauncherScreenCoords = dialogLauncher.Control.RectangleToScreen( dialogLauncher.Rect );

                // X is the launcher's horizontal midpoint, for example a left edge of 500 and a
                // right edge of 516 give 508, while Y comes from the group so the tip lines up
                // with the group's other key tips.
                return new Point( (dialogLauncherScreenCoords.Left + dialogLauncherScreenCoords.Right)/2,
                    this.group.GetKeyTipCenterLine( 3 ) );
            }
        }

        char IKeyTipProvider.Mnemonic
        {
            get { return Utilities.GetFirstMnemonicChar( ((IKeyTipProvider)this).Caption ); }
        }

        Control IKeyTipProvider.OwningControl
        {
            get 
            {
                Ribbon ribbon = this.group.Ribbon;
                // A group not yet placed on a ribbon has no control to host the key tip.
                if ( null == ribbon )
                    return null;

                // Since the ribbon owns the ContextMenus that display the KeyTips we
                // need to return either the Ribbon or the host, depending on whether 
                // or not the AutoHide Popup is open.
                if (ribbon.DisplayModeResolved == RibbonDisplayMode.AutoHide && ribbon.IsAutoHidePopupOpen)
                    return ribbon.AutoHideMenuAgent.DockArea;
                else
                    return ribbon.RibbonContainer;
            }
        }
        #endregion IKeyTipProvider

        #region Private/Internal Properties
        
        private RibbonGroupDialogBoxLauncherUIElement DialogLauncherUIElement
        {
            get
            {
                RibbonGroupUIElement groupElement = this.group.UIElement as RibbonGroupUIElement;
                if ( null == groupElement )
                    return null;

                // The child elements are verified first so the caption area is available to read.
                groupElement.VerifyChildElements();
                RibbonGroupCaptionAreaUIElement captionArea = groupElement.CaptionAreaElement;

                // The caption area creates the launcher element on first access, so this is
                // non-null whenever a group element exists.
                return captionArea.DialogBoxLauncherElement;
            }
        }

        #endregion Private/Internal Properties
    }
}
