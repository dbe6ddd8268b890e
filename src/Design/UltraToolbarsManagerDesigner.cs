/*
 * Provides the design-time behaviour of the toolbars manager and a window for customizing its mini
 * toolbar. Once sited in design mode, the manager designer keeps an in-place customizer active;
 * the customize dialog swaps in its own customizer for the dialog's lifetime and then hands
 * control back through VerifyDesignModeState. Designer verbs route their changes through
 * RunChange, so each change is one designer transaction with change notifications. The mini
 * toolbar form hosts the toolbar's window as a child, runs a customizer of its own while open, and
 * on closing asks the manager's designer to restore in-place mode.
 */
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

		public override void Initialize( IComponent component )
		{
			base.Initialize( component );

			this.manager = (UltraToolbarsManager)component;
			// The factory lambda receives the customizer and builds its UI provider, casting its
			// argument to InPlaceCustomizer.
			this.customizer = new InPlaceCustomizer( this, x => new InPlaceCustomizerUIProvider( (InPlaceCustomizer)x ) );
			// This does nothing until the manager is sited in design mode, which is why
			// InitializeNewComponent calls it again.
			this.VerifyDesignModeState( );
		}

		public override void InitializeNewComponent( IDictionary defaultValues )
		{
			base.InitializeNewComponent( defaultValues );

			IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;

			// Only a manager that is not yet docked is docked, and only into a root component that
			// is a Control.
			if ( host != null && this.manager.DockWithinContainer == null && host.RootComponent is Control )
			{
				// Setting the value through the property descriptor goes through the component's
				// property machinery, as a property grid edit would; the direct assignment is used
				// only when no such property is found.
				PropertyDescriptor property = TypeDescriptor.GetProperties( this.manager )[ "DockWithinContainer" ];

				if ( property != null )
					property.SetValue( this.manager, host.RootComponent );
				else
					this.manager.DockWithinContainer = (Control)host.RootComponent;
			}

			this.VerifyDesignModeState( );
		}

		/// <summary>
		/// The verbs are built on first access and then cached, so each delegate captures this
		/// designer once.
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

		protected override void Dispose( bool disposing )
		{
			if ( disposing && this.customizer != null )
			{
				// Customize mode is left before the customizer is disposed, so the toolbars are
				// not left in customize mode.
				this.customizer.ExitCustomizeMode( );
				this.customizer.Dispose( );
				this.customizer = null;
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Wraps a change in one designer transaction with changing and changed notifications for
		/// the manager. If the change throws, the transaction is cancelled and the exception
		/// rethrown. Without a host or change service, the change simply runs without them.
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

		internal void ShowCustomizeDialog( )
		{
			using ( CustomizeDialog dialog = new CustomizeDialog( this.manager, true ) )
			{
				IToolbarCustomizer dialogCustomizer = dialog.ToolCustomizer;
				// For the dialog's lifetime, the dialog's customizer drives the manager in place
				// of the in-place customizer.
				this.manager.EnterCustomizeMode( dialogCustomizer );

				try
				{
					this.ShowDialogInternal( dialog, null );
				}
				finally
				{
					// This runs even if the dialog throws. VerifyDesignModeState then re-enters
					// in-place mode if the manager no longer reports Customizing.
					this.manager.ExitCustomizeMode( dialogCustomizer );
					this.VerifyDesignModeState( );
				}
			}
		}

		#region IUltraToolbarsManagerDesigner

		public bool IsInheritedReadOnly
		{
			// True only when the inheritance attribute is InheritedReadOnly.
			get { return InheritanceAttribute.InheritedReadOnly.Equals( this.InheritanceAttribute ); }
		}

		public DialogResult ShowDialogInternal( Form form, IWin32Window owner )
		{
			// The IUIService is preferred when available, and owner is used only when it is not.
			IUIService uiService = this.GetService( typeof( IUIService ) ) as IUIService;

			if ( uiService != null )
				return uiService.ShowDialog( form );

			return form.ShowDialog( owner );
		}

		public void ShowNewToolbarDialog( )
		{
			// the dialog asks for the name and adds the toolbar on OK
			this.RunChange( "New Toolbar", delegate
			{
				// The dialog runs inside RunChange, so whatever it adds to the manager forms a
				// single transaction.
				using ( CustomizeDialogNewToolbar dialog = new CustomizeDialogNewToolbar( this.manager ) )
					this.ShowDialogInternal( dialog, null );
			} );
		}

		public void VerifyDesignModeState( )
		{
			// Returns early when there is no customizer or the manager is not sited in design
			// mode.
			if ( this.customizer == null || this.manager == null || this.manager.Site == null || !this.manager.Site.DesignMode )
				return;

			// Entering only when not already customizing makes repeated calls harmless.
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

		internal MiniToolbarWindow MiniToolbarWindow
		{
			get { return this.miniToolbarWindow; }
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			// The window is created here rather than in the constructor. TopLevel must be false
			// before a Form can be added to Controls.
			this.miniToolbarWindow = this.manager.MiniToolbar.CreateMiniToolbarWindow( Point.Empty, false, false, null, this );

			if ( this.miniToolbarWindow != null )
			{
				this.miniToolbarWindow.TopLevel = false;
				this.miniToolbarWindow.FormBorderStyle = FormBorderStyle.None;
				this.miniToolbarWindow.Dock = DockStyle.Fill;
				this.Controls.Add( this.miniToolbarWindow );
				this.miniToolbarWindow.Show( );
			}

			// Customization needs the manager's designer from the host, so an unsited manager
			// shows the toolbar without a customizer.
			IDesignerHost host = this.manager.Site != null ? this.manager.Site.GetService( typeof( IDesignerHost ) ) as IDesignerHost : null;
			IUltraToolbarsManagerDesigner designer = host != null ? host.GetDesigner( this.manager ) as IUltraToolbarsManagerDesigner : null;

			if ( designer != null )
			{
				this.customizer = new MiniToolbarCustomizer( designer );
				this.customizer.EnterCustomizeMode( );
			}
		}

		protected override void OnFormClosed( FormClosedEventArgs e )
		{
			// Teardown runs in this order: customizer out, window disposed, then the manager's
			// designer restores its in-place customizer.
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
