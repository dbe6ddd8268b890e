using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A key press or release seen by the keyboard hook. Setting Handled keeps the key from its target.
	/// </summary>
	internal class KeyHookEventArgs : EventArgs
	{
		public KeyHookEventArgs(KeyEventType eventType, Keys keyData)
		{
			this.EventType = eventType;
			this.KeyData = keyData;
		}

		public KeyEventType EventType { get; }

		/// <summary>The key with the modifier keys held while it was pressed.</summary>
		public Keys KeyData { get; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Watches the keys that reach any window of this thread and raises KeyboardEvent for each
	/// key press and release, before the focused control gets it. It filters the thread's
	/// messages (the managed form of a thread keyboard hook).
	/// </summary>
	internal sealed class KeyboardHook : IMessageFilter, IDisposable
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_KEYUP = 0x101;
		private const int WM_SYSKEYDOWN = 0x104;
		private const int WM_SYSKEYUP = 0x105;

		private bool installed;

		public event KeyHookEventHandler KeyboardEvent;

		public void Install()
		{
			if (this.installed)
				return;

			this.installed = true;
			Application.AddMessageFilter(this);
		}

		public void Dispose()
		{
			if (!this.installed)
				return;

			this.installed = false;
			Application.RemoveMessageFilter(this);
		}

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			KeyEventType eventType;

			switch (m.Msg)
			{
				case WM_KEYDOWN:
				case WM_SYSKEYDOWN:
					eventType = KeyEventType.KeyDown;
					break;
				case WM_KEYUP:
				case WM_SYSKEYUP:
					eventType = KeyEventType.KeyUp;
					break;
				default:
					return false;
			}

			KeyHookEventHandler handler = this.KeyboardEvent;

			if (handler == null)
				return false;

			Keys keyData = (Keys)(m.WParam.ToInt64() & (long)Keys.KeyCode) | Control.ModifierKeys;
			KeyHookEventArgs e = new KeyHookEventArgs(eventType, keyData);
			handler(this, e);
			return e.Handled;
		}
	}
}
