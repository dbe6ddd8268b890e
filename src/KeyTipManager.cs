/*
 * Keeps a stack of key tip containers whose top is the current one, and a list of KeyTipWindow
 * objects for the key tips now on screen. ShowKeyTips pushes a container and builds one window per
 * provider, giving each a distinct uppercase value. ProcessKeyDown collects typed characters in
 * typedText and filters the windows by prefix; a single exact match activates its provider.
 * Activation either shows a new container's tips, which pushes it, or hides everything. Escape
 * pops one level and shows the parent's tips again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Shows the key tips of a key tip container (the ribbon, a tab, a menu) as small windows at the
	/// providers' screen locations, and activates the provider whose key tip is typed.
	/// </summary>
	internal partial class KeyTipManager : IDisposable
	{
		private readonly Ribbon ribbon;
		/// <summary>
		/// Peek is the current container; enumerating the stack goes from the current container
		/// outward to its parents.
		/// </summary>
		private readonly Stack<IKeyTipContainer> containers = new Stack<IKeyTipContainer>( );
		private readonly List<KeyTipWindow> windows = new List<KeyTipWindow>( );
		/// <summary>
		/// Uppercase characters typed so far, compared as an ordinal prefix of each window's Value.
		/// </summary>
		private string typedText = string.Empty;

		internal KeyTipManager( Ribbon ribbon )
		{
			this.ribbon = ribbon;
		}

		internal bool IsActive
		{
			get { return this.containers.Count > 0; }
		}

		internal IKeyTipContainer CurrentKeyTipContainer
		{
			get { return this.containers.Count > 0 ? this.containers.Peek( ) : null; }
		}

		internal void ShowKeyTips( IKeyTipContainer container )
		{
			if ( container == null )
				return;

			// The previous container's windows are disposed first, so its tips do not stay on
			// screen beside the new ones.
			this.CloseWindows( );

			// a tool whose click left its menu open shows the menu's key tips again
			if ( container != this.CurrentKeyTipContainer )
				this.containers.Push( container );
			this.typedText = string.Empty;
			this.CreateWindows( container );
		}

		private void CreateWindows( IKeyTipContainer container )
		{
			List<IKeyTipProvider> providers = new List<IKeyTipProvider>( );

			// a container that reuses its parent's key tips shows them too
			foreach ( IKeyTipContainer current in this.containers )
			{
				// Stack enumeration starts at the current container, so its own providers come
				// first; the walk stops after the first container whose ReuseParentKeyTips is
				// false.
				IKeyTipProvider[] currentProviders = current.GetKeyTipProviders( );

				if ( currentProviders != null )
					providers.AddRange( currentProviders );

				if ( !current.ReuseParentKeyTips )
					break;
			}

			// Values already handed out in this pass, kept uppercase so the checks ignore case.
			HashSet<string> used = new HashSet<string>( );

			// a key tip that several providers want is numbered on each of them (C1, C2): none is the start of another
			HashSet<string> wanted = new HashSet<string>( ), shared = new HashSet<string>( );

			foreach ( IKeyTipProvider provider in providers )
			{
				string want = provider == null ? null : string.IsNullOrEmpty( provider.KeyTipValue ) ? KeyTipManager.GetAutoGeneratePrefix( provider ) : provider.KeyTipValue.ToUpperInvariant( );

				if ( want != null && !wanted.Add( want ) )
					shared.Add( want );
			}

			// With no ribbon or no manager, auto-generation counts as on.
			bool autoGenerate = this.ribbon == null || this.ribbon.ToolbarsManager == null || this.ribbon.ToolbarsManager.AutoGenerateKeyTips;

			foreach ( IKeyTipProvider provider in providers )
			{
				if ( provider == null )
					continue;

				string value = KeyTipManager.GetKeyTipValue( provider, used, shared, autoGenerate );

				if ( value == null )
					continue;

				// Recording the value makes a later provider with the same prefix take the next
				// number.
				used.Add( value );

				// hidden providers (e.g. scrolled out of a menu) get their window too, for UpdateVisibleKeyTips
				KeyTipWindow window = new KeyTipWindow( provider, value );
				this.windows.Add( window );

				if ( provider.IsVisible )
					window.ShowAt( provider.Location, provider.Alignment );
			}
		}

		/// <summary>
		/// Worked example: "Copy" and "Cut" have no set value and no mnemonic, so both want "C" and
		/// "C" is in shared; the first gets "C1" and the second, finding "C1" used, gets "C2". A
		/// set value is kept only when no other provider wants it and it is not yet used.
		/// </summary>
		private static string GetKeyTipValue( IKeyTipProvider provider, HashSet<string> used, HashSet<string> shared, bool autoGenerate )
		{
			string value = provider.KeyTipValue;

			if ( !string.IsNullOrEmpty( value ) && !used.Contains( value.ToUpperInvariant( ) ) && !shared.Contains( value.ToUpperInvariant( ) ) )
				return value.ToUpperInvariant( );

			// without AutoGenerateKeyTips only the key tips that are set show
			if ( !autoGenerate )
				return null;

			string prefix = KeyTipManager.GetAutoGeneratePrefix( provider );

			if ( !used.Contains( prefix ) && !shared.Contains( prefix ) )
				return prefix;

			// The loop ends, because used holds only as many values as there are providers before
			// this one.
			for ( int i = 1; ; i++ )
			{
				string candidate = prefix + i.ToString( );

				if ( !used.Contains( candidate ) )
					return candidate;
			}
		}

		/// <summary>
		/// Uses the provider's AutoGeneratePrefix, else its mnemonic, else the first character of
		/// the caption with ampersands removed and trimmed ("&amp;Paste" gives "P"), else "Y"; the
		/// result is uppercased.
		/// </summary>
		private static string GetAutoGeneratePrefix( IKeyTipProvider provider )
		{
			string prefix = provider.AutoGeneratePrefix;

			if ( string.IsNullOrEmpty( prefix ) )
			{
				if ( provider.Mnemonic != '\0' )
					prefix = provider.Mnemonic.ToString( );
				else if ( !string.IsNullOrEmpty( provider.Caption ) && provider.Caption.Replace( "&", string.Empty ).Trim( ).Length > 0 )
					prefix = provider.Caption.Replace( "&", string.Empty ).Trim( ).Substring( 0, 1 );
				else
					prefix = "Y";
			}

			return prefix.ToUpperInvariant( );
		}

		/// <summary>
		/// Returns true when the key is consumed. Backspace with nothing typed falls through:
		/// (char)Keys.Back is not a letter or digit, so all tips are hidden and the key passes on.
		/// </summary>
		internal bool ProcessKeyDown( Keys keyData )
		{
			if ( !this.IsActive )
				return false;

			Keys keyCode = keyData & Keys.KeyCode;

			if ( keyCode == Keys.Escape )
			{
				this.HideKeyTipsOfCurrentKeyTipContainer( true );
				return true;
			}

			if ( keyCode == Keys.Back && this.typedText.Length > 0 )
			{
				this.typedText = this.typedText.Substring( 0, this.typedText.Length - 1 );
				this.UpdateVisibleKeyTips( );
				return true;
			}

			// Keys.A to Keys.Z equal 'A' to 'Z' and Keys.D0 to Keys.D9 equal '0' to '9', so the
			// cast yields the character; NumPad3 is mapped to '3' below.
			char c = (char)keyCode;

			if ( keyCode >= Keys.NumPad0 && keyCode <= Keys.NumPad9 )
				c = (char)( '0' + ( keyCode - Keys.NumPad0 ) );

			if ( !char.IsLetterOrDigit( c ) )
			{
				this.HideKeyTips( );
				return false;
			}

			return this.ProcessChar( c );
		}

		/// <summary>
		/// Example: visible windows "C1", "C2" and "V"; typing C matches two with no exact match,
		/// so only C1 and C2 stay shown; typing 1 then leaves one exact match and activates it.
		/// </summary>
		private bool ProcessChar( char c )
		{
			string typed = this.typedText + char.ToUpperInvariant( c );
			KeyTipWindow exact = null;
			int matches = 0;

			foreach ( KeyTipWindow window in this.windows )
			{
				if ( !window.Provider.IsVisible || !window.Value.StartsWith( typed, StringComparison.Ordinal ) )
					continue;

				matches++;

				if ( window.Value == typed )
					exact = window;
			}

			// a key that matches no key tip is ignored
			if ( matches == 0 )
				return true;

			// typedText advances only on a match, so an unmatched key leaves the filter unchanged.
			this.typedText = typed;

			if ( exact != null && matches == 1 )
				this.ActivateKeyTipProvider( exact.Provider );
			else
				this.UpdateVisibleKeyTips( );

			return true;
		}

		/// <summary>
		/// Null or disabled providers are ignored. The stack is emptied before activation when the
		/// provider asks for it and opens no container of its own.
		/// </summary>
		internal void ActivateKeyTipProvider( IKeyTipProvider provider )
		{
			if ( provider == null || !provider.IsEnabled )
				return;

			this.CloseWindows( );

			if ( provider.DeactivateParentContainersOnActivate && provider.GetContainer( ) == null )
				this.DeactivateContainers( );

			IKeyTipProviderWithDelay delayed = provider as IKeyTipProviderWithDelay;

			if ( delayed != null )
			{
				KeyTipActivationResult result = delayed.ActivateWithPotentialDelay( );

				if ( result == KeyTipActivationResult.Delay )
				{
					// The handler is declared before it is assigned so the delegate can
					// unsubscribe itself; it runs once and then continues as a successful
					// activation.
					EventHandler handler = null;
					handler = delegate
					{
						delayed.ActivationDelayComplete -= handler;
						this.AfterActivate( provider, true );
					};
					delayed.ActivationDelayComplete += handler;
					return;
				}

				this.AfterActivate( provider, result == KeyTipActivationResult.Succeeded );
				return;
			}

			this.AfterActivate( provider, provider.Activate( ) );
		}

		/// <summary>
		/// On success with a container, that container's tips are shown; on success without one,
		/// everything is hidden; on failure while a container remains, its tips are built again.
		/// </summary>
		private void AfterActivate( IKeyTipProvider provider, bool succeeded )
		{
			IKeyTipContainer next = succeeded ? provider.GetContainer( ) : null;

			if ( next != null )
				this.ShowKeyTips( next );
			else if ( succeeded )
				this.HideKeyTips( );
			else if ( this.IsActive )
				this.CreateWindows( this.CurrentKeyTipContainer );
		}

		/// <summary>
		/// Pops from the top, so inner containers are deactivated before their parents.
		/// </summary>
		private void DeactivateContainers( )
		{
			while ( this.containers.Count > 0 )
				this.containers.Pop( ).Deactivate( );
		}

		internal void HideKeyTips( )
		{
			this.CloseWindows( );
			this.DeactivateContainers( );
			this.typedText = string.Empty;
		}

		/// <summary>
		/// Pops the current container; its parent's tips are drawn only when showParentKeyTips is
		/// set and a parent remains, otherwise every container is deactivated.
		/// </summary>
		internal void HideKeyTipsOfCurrentKeyTipContainer( bool showParentKeyTips )
		{
			this.CloseWindows( );
			this.typedText = string.Empty;

			if ( this.containers.Count > 0 )
				this.containers.Pop( ).Deactivate( );

			if ( showParentKeyTips && this.containers.Count > 0 )
				this.CreateWindows( this.containers.Peek( ) );
			else
				this.DeactivateContainers( );
		}

		internal void UpdateVisibleKeyTips( )
		{
			foreach ( KeyTipWindow window in this.windows )
			{
				// An empty typedText matches every value, so every visible provider's tip is
				// shown.
				bool show = window.Provider.IsVisible && window.Value.StartsWith( this.typedText, StringComparison.Ordinal );

				if ( show )
					window.ShowAt( window.Provider.Location, window.Provider.Alignment );
				else
					window.Hide( );
			}
		}

		private void CloseWindows( )
		{
			// Focus is read from each window before it is disposed.
			bool hadFocus = false;

			foreach ( KeyTipWindow window in this.windows )
			{
				hadFocus |= window.ContainsFocus;
				window.Dispose( );
			}

			this.windows.Clear( );

			// Mono gives a shown key tip window the focus: hand it back to the ribbon's form
			Form form = hadFocus && this.ribbon != null && this.ribbon.RibbonContainer != null ? this.ribbon.RibbonContainer.FindForm( ) : null;

			if ( form != null )
				form.Focus( );
		}

		public void Dispose( )
		{
			this.CloseWindows( );
			this.containers.Clear( );
		}

		#region KeyTipWindow

		/// <summary>
		/// A small borderless top-most window showing one key tip.
		/// </summary>
		internal class KeyTipWindow : Form
		{
			internal readonly IKeyTipProvider Provider;
			internal readonly string Value;

			/// <summary>
			/// Example: text 10 pixels wide gives a width of 16, the minimum; text 20 wide gives
			/// 26, with 4 pixels added to the height.
			/// </summary>
			internal KeyTipWindow( IKeyTipProvider provider, string value )
			{
				this.Provider = provider;
				this.Value = value;
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.BackColor = SystemColors.Info;
				this.ForeColor = provider.IsEnabled ? SystemColors.InfoText : SystemColors.GrayText;
				this.Font = SystemFonts.MenuFont ?? Control.DefaultFont;

				Size textSize = TextRenderer.MeasureText( value, this.Font );
				this.Size = new Size( Math.Max( 16, textSize.Width + 6 ), textSize.Height + 4 );
			}

			/// <summary>
			/// Showing a tip does not activate it, so the form keeps its activation while the tips
			/// are up.
			/// </summary>
			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			internal void ShowAt( Point location, ContentAlignment alignment )
			{
				// The default centers the window on location: a 26x20 window at (100,50) goes to
				// (87,40); TopLeft puts it at (100,50) and BottomRight at (74,30).
				int x = location.X - this.Width / 2;
				int y = location.Y - this.Height / 2;

				switch ( alignment )
				{
					case ContentAlignment.TopLeft: x = location.X; y = location.Y; break;
					case ContentAlignment.TopCenter: y = location.Y; break;
					case ContentAlignment.TopRight: x = location.X - this.Width; y = location.Y; break;
					case ContentAlignment.MiddleLeft: x = location.X; break;
					case ContentAlignment.MiddleRight: x = location.X - this.Width; break;
					case ContentAlignment.BottomLeft: x = location.X; y = location.Y - this.Height; break;
					case ContentAlignment.BottomCenter: y = location.Y - this.Height; break;
					case ContentAlignment.BottomRight: x = location.X - this.Width; y = location.Y - this.Height; break;
				}

				this.Location = new Point( x, y );

				// Show is called only on the first placement; later calls just move the window.
				if ( !this.Visible )
					this.Show( );
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				base.OnPaint( e );
				// Drawing to Width-1 and Height-1 keeps the right and bottom edges inside the
				// window.
				e.Graphics.DrawRectangle( SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1 );
				TextRenderer.DrawText( e.Graphics, this.Value, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter );
			}
		}

		#endregion KeyTipWindow
	}
}
