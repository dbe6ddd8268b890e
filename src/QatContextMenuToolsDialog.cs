/*
 * Shows a design-time form in which a tools editor offers the manager's tools as the source and
 * the quick access toolbar's context menu tools as the destination, so tools moved across become
 * context menu entries. The filter handler keeps out of the source list any tool that cannot go on
 * the quick access toolbar or is already in the context menu. InitializeComponent must run first,
 * because it creates the editor and buttons that the rest of the constructor uses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinToolbars
{
    // A dialog displayed in the designer.
    internal class QatContextMenuToolsDialog : System.Windows.Forms.Form
    {
		#region Private Members

		private ToolsEditorControl toolsCollectionEditor;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraGridBagLayoutManager ultraGridBagLayoutManager1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.ComponentModel.IContainer components;
		private IUltraToolbarsManagerDesignerInfo manager;

		#endregion //Private Members

		#region Constructor/Dispose
		
        internal QatContextMenuToolsDialog(IUltraToolbarsManagerDesignerInfo manager)
		{
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();
			// Runs after InitializeComponent so the localized texts replace the literal button and
			// caption texts set there.
			this.InitializeDialogStrings();

			this.manager = manager;
			// A tool added to the destination is hidden from the source list, so it isn't offered
			// twice.
			this.toolsCollectionEditor.HideSourceToolOnDestinationAdd = true;
			this.toolsCollectionEditor.SourceTools = manager.Tools;

			// The destination is the ToolsCollection in the QuickAccessToolbar, not the one in the manager.
			this.toolsCollectionEditor.DestinationTools = manager.Ribbon.QuickAccessToolbar.ContextMenuTools;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion //Constructor/Dispose	
    
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint3 = new Infragistics.Win.Layout.GridBagConstraint();
			Infragistics.Win.Layout.GridBagConstraint gridBagConstraint4 = new Infragistics.Win.Layout.GridBagConstraint();
			this.toolsCollectionEditor = new Infragistics.Win.UltraWinToolbars.Design.ToolsEditorControl();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.ultraGridBagLayoutManager1 = new Infragistics.Win.Misc.UltraGridBagLayoutManager(this.components);
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// ToolsCollectionEditor
			// 
			gridBagConstraint1.Fill = Infragistics.Win.Layout.FillType.Both;
			gridBagConstraint1.OriginX = 0;
			gridBagConstraint1.OriginY = 0;
			gridBagConstraint1.SpanX = 3;
			gridBagConstraint1.WeightY = 1F;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.toolsCollectionEditor, gridBagConstraint1);
			this.toolsCollectionEditor.Location = new System.Drawing.Point(5, 5);
			this.toolsCollectionEditor.Name = "toolsCollectionEditor";
			this.ultraGridBagLayoutManager1.SetPreferredSize(this.toolsCollectionEditor, new System.Drawing.Size(100, 100));
			this.toolsCollectionEditor.Size = new System.Drawing.Size(486, 194);
			this.toolsCollectionEditor.TabIndex = 0;
			this.toolsCollectionEditor.FilterSourceTool += new Infragistics.Win.UltraWinToolbars.Design.FilterToolEventHandler(toolsCollectionEditor_FilterSourceTool);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			gridBagConstraint2.Anchor = Infragistics.Win.Layout.AnchorType.SouthEast;
			gridBagConstraint2.Insets.Right = 2;
			gridBagConstraint2.Insets.Top = 3;
			gridBagConstraint2.OriginX = 1;
			gridBagConstraint2.OriginY = 1;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.btnOK, gridBagConstraint2);
			this.btnOK.Location = new System.Drawing.Point(337, 202);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			gridBagConstraint3.Anchor = Infragistics.Win.Layout.AnchorType.SouthEast;
			gridBagConstraint3.Insets.Right = 2;
			gridBagConstraint3.Insets.Top = 3;
			gridBagConstraint3.OriginX = 2;
			gridBagConstraint3.OriginY = 1;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.btnCancel, gridBagConstraint3);
			this.btnCancel.Location = new System.Drawing.Point(414, 202);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// ultraGridBagLayoutManager1
			// 
			this.ultraGridBagLayoutManager1.ContainerControl = this;
			this.ultraGridBagLayoutManager1.ExpandToFitHeight = true;
			this.ultraGridBagLayoutManager1.ExpandToFitWidth = true;
			this.ultraGridBagLayoutManager1.Margins.Bottom = 5;
			this.ultraGridBagLayoutManager1.Margins.Left = 5;
			this.ultraGridBagLayoutManager1.Margins.Right = 5;
			this.ultraGridBagLayoutManager1.Margins.Top = 5;
			// 
			// ultraLabel1
			// 
			gridBagConstraint4.OriginX = 0;
			gridBagConstraint4.OriginY = 1;
			gridBagConstraint4.WeightX = 1F;
			this.ultraGridBagLayoutManager1.SetGridBagConstraint(this.ultraLabel1, gridBagConstraint4);
			this.ultraLabel1.Location = new System.Drawing.Point(171, 212);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraGridBagLayoutManager1.SetPreferredSize(this.ultraLabel1, new System.Drawing.Size(0, 0));
			this.ultraLabel1.Size = new System.Drawing.Size(0, 0);
			this.ultraLabel1.TabIndex = 2;
			this.ultraLabel1.Text = ".";
			// 
			// ToolsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(496, 230);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ultraLabel1,
            this.btnOK,
            this.toolsCollectionEditor,
            this.btnCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContextMenuToolsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "QuickAccessToolbar ContextMenu Tools";
			((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Initialize strings
		private void InitializeDialogStrings()
		{
			this.btnOK.Text = Shared.SR.GetString("QatContextMenuTools_OK");
			this.btnCancel.Text = Shared.SR.GetString("QatContextMenuTools_Cancel");

			this.Text = Shared.SR.GetString("QatContextMenuTools_Caption");
		}
		#endregion

        private void toolsCollectionEditor_FilterSourceTool(object sender, Infragistics.Win.UltraWinToolbars.Design.FilterToolEventArgs e)
        {
            if ( !e.Tool.CanAddToQuickAccessToolbar )
            {
                e.IncludeTool = false;
                return;
            }

            // Looks the tool up by key in the context menu collection; an index of zero or more
            // means it is already there and is excluded, otherwise IncludeTool is left as it was.
            if (((IToolsCollectionBaseDesignerInfo)manager.Ribbon.QuickAccessToolbar.ContextMenuTools).IndexOf(e.Tool.Key) >= 0)
                e.IncludeTool = false;
        }
    }
}
