using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	#region UltraToolbarsManagerDesigner

	/// <summary>
	/// The designer of the <see cref="UltraToolbarsManager"/>: docks it within the root form, keeps the
	/// toolbars in in-place customize mode on the design surface and offers the customize dialog.
	/// </summary>
	public partial class UltraToolbarsManagerDesigner : ComponentDesigner, IUltraToolbarsManagerDesigner
	{
		private UltraToolbarsManager manager;
		private InPlaceCustomizer customizer;
		private DesignerVerbCollection verbs;

		/// <summary>
		/// Hooks the manager and starts the in-place customizing of its toolbars.
		/// </summary>
		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

			this.manager = (UltraToolbarsManager)component;
			this.customizer = new InPlaceCustomizer( this, x => new InPlaceCustomizerUIProvider( (InPlaceCustomizer)x ) );
			this.VerifyDesignModeState( );
		}

		/// <summary>
		/// A new manager docks within the root form (or user control) of the design surface.
		/// </summary>
		public override void InitializeNewComponent( IDictionary defaultValues )
		{
			base.InitializeNewComponent( defaultValues );

			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			if ( host != null && this.manager.DockWithinContainer == null && host.RootComponent is ContainerControl )
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties( this.manager )[ "DockWithinContainer" ];

				if ( property != null )
					property.SetValue( this.manager, host.RootComponent );
				else
					this.manager.DockWithinContainer = (ContainerControl)host.RootComponent;
			}

			this.VerifyDesignModeState( );
		}

		/// <summary>
		/// Verbs: the customize dialog, a new toolbar and the imports of the form's menu and toolbars.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get
			{
				if ( this.verbs == null )
				{
					this.verbs = new DesignerVerbCollection( );
					this.verbs.Add( new DesignerVerb( "Customize...", delegate { this.ShowCustomizeDialog( ); } ) );
					this.verbs.Add( new DesignerVerb( "New Toolbar", delegate { this.ShowNewToolbarDialog( ); } ) );
					this.verbs.Add( new DesignerVerb( "Import Main Menu", delegate { this.RunChange( "Import Main Menu", this.manager.ImportMainMenu ); } ) );
					this.verbs.Add( new DesignerVerb( "Import Toolbars", delegate { this.RunChange( "Import Toolbars", this.manager.ImportToolbarControls ); } ) );
				}

				return this.verbs;
			}
		}

		/// <summary>
		/// Leaves customize mode and releases the customizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.customizer != null )
			{
				this.customizer.ExitCustomizeMode( );
				this.customizer.Dispose( );
				this.customizer = null;
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Runs a change of the manager inside a designer transaction, announcing it to the change service.
		/// </summary>
		private void RunChange( string description, Action change )
		{
			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
			IComponentChangeService changeService = this.GetService( typeof( IComponentChangeService ) ) as IComponentChangeService;
			DesignerTransaction transaction = host != null ? host.CreateTransaction( description ) : null;

			try
			{
				if ( changeService != null )
					changeService.OnComponentChanging( this.manager, null );

				change( );

				if ( changeService != null )
					changeService.OnComponentChanged( this.manager, null, null, null );

				if ( transaction != null )
					transaction.Commit( );
			}
			catch
			{
				if ( transaction != null )
					transaction.Cancel( );

				throw;
			}
		}

		/// <summary>
		/// Shows the design-time customize dialog; in-place customizing pauses while it is open.
		/// </summary>
		internal void ShowCustomizeDialog( )
		{
			using ( CustomizeDialog dialog = new CustomizeDialog( this.manager, true ) )
			{
				IToolbarCustomizer dialogCustomizer = dialog.ToolCustomizer;
				this.manager.EnterCustomizeMode( dialogCustomizer );

				try
				{
					this.ShowDialogInternal( dialog, null );
				}
				finally
				{
					this.manager.ExitCustomizeMode( dialogCustomizer );
					this.VerifyDesignModeState( );
				}
			}
		}

		#region IUltraToolbarsManagerDesigner

		/// <summary>
		/// True when the manager is inherited read only (from a base form).
		/// </summary>
		public bool IsInheritedReadOnly
		{
			get { return InheritanceAttribute.InheritedReadOnly.Equals( this.InheritanceAttribute ); }
		}

		/// <summary>
		/// Shows a dialog through the designer's UI service (or as a plain modal dialog).
		/// </summary>
		public DialogResult ShowDialogInternal( Form form, IWin32Window owner )
		{
			IUIService uiService = this.GetService( typeof( IUIService ) ) as IUIService;

			if ( uiService != null )
				return uiService.ShowDialog( form );

			return form.ShowDialog( owner );
		}

		/// <summary>
		/// Adds a new docked toolbar with a unique key.
		/// </summary>
		public void ShowNewToolbarDialog( )
		{
			this.RunChange( "New Toolbar", delegate
			{
				int index = this.manager.Toolbars.Count + 1;

				while ( this.manager.Toolbars.Exists( "UltraToolbar" + index.ToString( ) ) )
					index++;

				UltraToolbar toolbar = this.manager.Toolbars.Add( "UltraToolbar" + index.ToString( ) );
				toolbar.Text = toolbar.Key;
			} );
		}

		/// <summary>
		/// Keeps the manager in in-place customize mode while it sits on a design surface.
		/// </summary>
		public void VerifyDesignModeState( )
		{
			if ( this.customizer == null || this.manager == null || this.manager.Site == null || !this.manager.Site.DesignMode )
				return;

			if ( !this.manager.Customizing )
				this.customizer.EnterCustomizeMode( );
		}

		#endregion IUltraToolbarsManagerDesigner
	}

	#endregion UltraToolbarsManagerDesigner

	#region MiniToolbarDesigner

	/// <summary>
	/// The design-time window that shows the manager's mini toolbar so its tools can be customized in place.
	/// </summary>
	internal partial class MiniToolbarDesigner : Form
	{
		private readonly UltraToolbarsManager manager;
		private MiniToolbarWindow miniToolbarWindow;
		private MiniToolbarCustomizer customizer;

		internal MiniToolbarDesigner( UltraToolbarsManager manager )
		{
			this.manager = manager;
			this.Text = "Mini Toolbar";
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size( 320, 90 );
		}

		/// <summary>
		/// The window of the mini toolbar shown inside this form.
		/// </summary>
		internal MiniToolbarWindow MiniToolbarWindow
		{
			get { return this.miniToolbarWindow; }
		}

		/// <summary>
		/// Shows the mini toolbar inside the form and starts customizing it.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			this.miniToolbarWindow = this.manager.MiniToolbar.CreateMiniToolbarWindow( Point.Empty, false, false, null, this );

			if ( this.miniToolbarWindow != null )
			{
				this.miniToolbarWindow.TopLevel = false;
				this.miniToolbarWindow.FormBorderStyle = FormBorderStyle.None;
				this.miniToolbarWindow.Location = new Point( 8, 8 );
				this.Controls.Add( this.miniToolbarWindow );
				this.miniToolbarWindow.Show( );
			}

			IDesignerHost host = this.manager.Site != null ? this.manager.Site.GetService( typeof( IDesignerHost ) ) as IDesignerHost : null;
			IUltraToolbarsManagerDesigner designer = host != null ? host.GetDesigner( this.manager ) as IUltraToolbarsManagerDesigner : null;

			if ( designer != null )
			{
				this.customizer = new MiniToolbarCustomizer( designer );
				this.customizer.EnterCustomizeMode( );
			}
		}

		/// <summary>
		/// Ends the customizing and gives customize mode back to the manager's designer.
		/// </summary>
		protected override void OnFormClosed( FormClosedEventArgs e )
		{
			if ( this.customizer != null )
			{
				this.customizer.ExitCustomizeMode( );
				this.customizer.Dispose( );
				this.customizer = null;
			}

			if ( this.miniToolbarWindow != null )
			{
				this.miniToolbarWindow.Dispose( );
				this.miniToolbarWindow = null;
			}

			base.OnFormClosed( e );

			IDesignerHost host = this.manager.Site != null ? this.manager.Site.GetService( typeof( IDesignerHost ) ) as IDesignerHost : null;
			IUltraToolbarsManagerDesigner designer = host != null ? host.GetDesigner( this.manager ) as IUltraToolbarsManagerDesigner : null;

			if ( designer != null )
				designer.VerifyDesignModeState( );
		}
	}

	#endregion MiniToolbarDesigner
}
