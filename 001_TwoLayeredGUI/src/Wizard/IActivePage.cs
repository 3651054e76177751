/*
 * Disposable handle pairing a wizard page with its GUI, to show or leave it.
 */
using System;

namespace TwoLayeredGUI.Wizard
{
    public interface IActivePage<TGui> : IDisposable
    {
        TGui Gui { get; }
        IWizardPage Page { get; }
        void ShowPage();
        bool LeavePage();
    }
}
