/*
 * Declares a key down/up kind and the KeyHookEventHandler delegate type.
 */
namespace Infragistics.Win
{
    internal enum KeyEventType
    {
        KeyDown,
        KeyUp,
    }

    internal delegate void KeyHookEventHandler(object sender, KeyHookEventArgs e);
}
