/*
 * Draws the customize drop-down glyph of the quick access toolbar's customize menu tool,
 * recoloring the manager's bitmap for the resolved style and centering it in the element.
 * ActiveBorders reports active borders from the manager's edit and capture state. After the glyph
 * is drawn, the base DrawImage still runs, so both draws happen on every paint.
 */
using System.Drawing.Imaging;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// A UIElement that is displayed by a <see cref="QatCustomizeMenuTool"/>.
    /// </summary>
    public class QatCustomizeMenuToolUIElement : SpecialPopupToolUIElement
    {
        #region Constructor

        /// <summary>
        /// Initializes a new <see cref="QatCustomizeMenuToolUIElement"/>.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="tool">An instance of a <see cref="QatCustomizeMenuTool"/></param>
        internal QatCustomizeMenuToolUIElement(
            Infragistics.Win.UIElement parent, QatCustomizeMenuTool tool)
            : base(parent, tool)
        {
        }

        #endregion

        #region ActiveBorders

        /// <summary>
        /// True only when no tool is being edited and either the quick access toolbar owns capture
        /// with no active tool, or no toolbar holds capture; &amp;&amp; binds tighter than ||, so
        /// the first two capture tests pair up. A null manager gives false.
        /// </summary>
        internal override bool ActiveBorders
        {
            get
            {
                UltraToolbarsManager manager = this.ToolbarsManager;
                if (manager != null)
                {
                    if (manager.ToolBeingEdited == null &&
                         ( manager.ToolOwnerWithCapture is QuickAccessToolbar && manager.ActiveTool == null ||
                            manager.ToolbarWithCapture == null  ) )
                        return true;
                }

                return false;
            }
        }

        #endregion ActiveBorders

        #region DrawImage

        /// <summary>
        /// Draws the image of the DropDownTool 
        /// </summary>
        protected override void DrawImage(ref UIElementDrawParams    drawParams )
        {
            UltraToolbarsManager manager = this.ToolbarsManager;

            if (manager != null)
            {
                // The bitmap is requested for the tool's toolbar; a null result skips the
                // recoloring and drawing, leaving only the base draw.
                Image qatCustomizeGlyph = manager.GetCustomize2007Bitmap(((QatCustomizeMenuTool)Tool).Toolbar);
                if (qatCustomizeGlyph != null)
                {
                    // change Colours of the glyph based on theme
                    ToolbarStyle toolbarStyleResolved = manager.StyleResolved;

                    // The attributes object is disposed when the switch ends, so each paint builds
                    // a fresh remap table.
                    using (ImageAttributes imgAttr = new ImageAttributes())
                    {

                        switch (toolbarStyleResolved)
                        {
                            case ToolbarStyle.Office2013:
                                {
                                    // Black pixels take the light glyph color and white pixels the
                                    // dark one from the Office2013 table; any other color in the
                                    // bitmap is drawn unchanged.
                                    ColorMap[] cM = new ColorMap[]{
                                              new ColorMap { OldColor = Color.Black, NewColor = Office2013ColorTable.Colors.RibbonQATGlyphLight },
                                              new ColorMap { OldColor = Color.White, NewColor = Office2013ColorTable.Colors.RibbonQATGlyphDark }
                                        };

                                    imgAttr.SetRemapTable(cM);

                                    // Centering uses integer division: a 20 by 16 rect at (0,0)
                                    // with a 9 by 5 glyph gives an origin of (5,5), since (20-9)/2
                                    // and (16-5)/2 both give 5; a glyph larger than the rect gets
                                    // a negative offset and overhangs it.
                                    Rectangle r = this.Rect;
                                    Size imgSize = qatCustomizeGlyph.Size;

                                    // Center the image
                                    Rectangle imgRect = new Rectangle(r.X + (r.Width - imgSize.Width) / 2,
                                                                        r.Y + (r.Height - imgSize.Height) / 2,
                                                                        imgSize.Width, imgSize.Height);
                                    drawParams.DrawImage(qatCustomizeGlyph, imgRect, true, imgAttr);
                                    break;
                                }
                            // Every other resolved style uses the same black and white mapping
                            // with the Office2007 table's colors.
                            default:
                                {
                                    ColorMap[] cM = new ColorMap[]{
                                          new ColorMap { OldColor = Color.Black, NewColor = Office2007ColorTable.Colors.RibbonQATGlyphLight },
                                          new ColorMap { OldColor = Color.White, NewColor = Office2007ColorTable.Colors.RibbonQATGlyphDark }
                                    };

                                    imgAttr.SetRemapTable(cM);

                                    Rectangle r = this.Rect;
                                    Size imgSize = qatCustomizeGlyph.Size;

                                    // Center the image
                                    Rectangle imgRect = new Rectangle(r.X + (r.Width - imgSize.Width) / 2,
                                                                        r.Y + (r.Height - imgSize.Height) / 2,
                                                                        imgSize.Width, imgSize.Height);
                                    drawParams.DrawImage(qatCustomizeGlyph, imgRect, true, imgAttr);
                                    break;
                                }
                        }
                    }
                }
            }
            // Runs whatever happened above, so the base class's own image drawing follows the
            // recolored glyph.
            base.DrawImage(ref drawParams);
        }

        #endregion // DrawImage
    }

}
