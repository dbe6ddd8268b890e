/*
 * Declares key tip contracts: a container hands out its providers and can be deactivated. A
 * provider reports its text, place and state and can be activated, optionally with a delay
 * signalled by an event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    internal interface IKeyTipContainer
    {
        void Deactivate();

        IKeyTipProvider[] GetKeyTipProviders();

        bool ReuseParentKeyTips { get; }
    }

    internal interface IKeyTipProvider
    {
        bool Activate();

        /// <summary>
        /// This overload is chosen only when the argument is typed as IKeyTipProvider; a call with
        /// an object-typed argument goes to object.Equals instead.
        /// </summary>
        bool Equals(IKeyTipProvider provider);

        IKeyTipContainer GetContainer();

        ContentAlignment Alignment { get; }

        string AutoGeneratePrefix { get; }

        string Caption { get; }

        bool DeactivateParentContainersOnActivate { get; }

        bool IsEnabled { get; }

        bool IsVisible { get; }

        string KeyTipValue { get; }

        Point Location { get; }

        char Mnemonic { get; }

        Control OwningControl { get; }
    }

    internal interface IKeyTipProviderWithDelay : IKeyTipProvider
    {
        KeyTipActivationResult ActivateWithPotentialDelay();

        event EventHandler ActivationDelayComplete;
    }
}
