/*
 * Carries the data for a quick-access toolbar change event: which kind of change occurred and,
 * optionally, the tool involved. Both values are fixed by the constructor and exposed through
 * read-only properties, and the one-argument constructor chains to the two-argument one with a
 * null tool.
 */
#region Using directives

using System;

#endregion

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// The Event Arguments for a QuickAccessToolbar change event
    /// </summary>
    public class QuickAccessToolbarModifiedEventArgs :
        EventArgs
    {
        #region Private Variables
        /// <summary>
        /// Assigned only in the constructor and never changed afterwards, so every reader of one
        /// instance sees the same change type.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.QuickAccessToolbarChangeType quickAccessToolbarChangeType;
        /// <summary>
        /// Left null when the one-argument constructor is used.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.ToolBase tool;
        #endregion //Private Variables

        #region Constructor
        /// <summary>
        /// The constructor of QuickAccessToolbarModifiedEventArgs.
        /// </summary>
        /// <param name="quickAccessToolbarChangeType">Specifies the QuickAccess change type</param>
        public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType quickAccessToolbarChangeType) :
            this(quickAccessToolbarChangeType, null)
        {

        }

        /// <summary>
        /// The constructor of QuickAccessToolbarModifiedEventArgs.
        /// </summary>
        /// <param name="quickAccessToolbarChangeType">Specifies the QuickAccess change type</param>
        /// <param name="tool">Specifies the tool associated with the change</param>
        public QuickAccessToolbarModifiedEventArgs(QuickAccessToolbarChangeType quickAccessToolbarChangeType, ToolBase tool)
        {
            // Both values are stored as given, without validation, and a null tool is accepted.
            this.quickAccessToolbarChangeType = quickAccessToolbarChangeType;
            this.tool = tool;
        }
        #endregion //Constructor

        #region Properties

        #region QuickAccessToolbarChangeType

        /// <summary>
        /// Specifies the <see cref="QuickAccessToolbarChangeType"/>. 
        /// </summary>
        public QuickAccessToolbarChangeType QuickAccessToolbarChangeType
        {
            get
            {
                return this.quickAccessToolbarChangeType;
            }
        }
        #endregion //QuickAccessToolbarChangeType

        #region Tool

        /// <summary>
        /// Specifies the <see cref="Infragistics.Win.UltraWinToolbars.ToolBase"/> that caused the change. 
        /// </summary>
        public Infragistics.Win.UltraWinToolbars.ToolBase Tool
        {
            get
            {
                // Can return null, so check it before use; for example, new
                // QuickAccessToolbarModifiedEventArgs(type) passes null through the chained
                // constructor, and this then returns null.
                return this.tool;
            }
        }
        #endregion //Tool

        #endregion //Properties
    }
}
