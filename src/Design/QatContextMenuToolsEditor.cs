using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// The property grid's editor of <see cref="QuickAccessToolbar.ContextMenuTools"/>: its button opens the
	/// <see cref="QatContextMenuToolsDialog"/>; OK keeps the chosen tools, Cancel puts back the ones there were.
	/// </summary>
	internal class QatContextMenuToolsEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			QuickAccessToolbar qat = context != null ? context.Instance as QuickAccessToolbar : null;

			if ( qat == null || qat.ToolbarsManager == null )
				return value;

			string[] keys = qat.ContextMenuToolKeys;
			IWindowsFormsEditorService editorService = provider != null ? provider.GetService( typeof( IWindowsFormsEditorService ) ) as IWindowsFormsEditorService : null;
			context.OnComponentChanging( );

			using ( QatContextMenuToolsDialog dialog = new QatContextMenuToolsDialog( qat.ToolbarsManager ) )
			{
				if ( ( editorService != null ? editorService.ShowDialog( dialog ) : dialog.ShowDialog( ) ) != DialogResult.OK )
					qat.ContextMenuToolKeys = keys;
			}

			context.OnComponentChanged( );
			return value;
		}
	}
}
