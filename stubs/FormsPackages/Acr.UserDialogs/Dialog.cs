// Stand-in for Acr.UserDialogs' IProgressDialog: a dialog that only records whether it shows; Hide/Dispose may repeat.
using System;

namespace Acr.UserDialogs
{
    public interface IProgressDialog : IDisposable
    {
        bool IsShowing { get; }
        void Show();
        void Hide();
    }

    class Dialog : IProgressDialog
    {
        public bool IsShowing { get; private set; }
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;
        public void Dispose() => Hide();
    }
}
