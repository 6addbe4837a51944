// Example: starts the app as the start does, writes two log entries, opens the Core library's log viewer as a modal page
// the way the library's caller would, and takes touches from standard input (README.md).
using System;
using Android.App;
using Core;
using Core.Logging;
using Core.Views;
using GarnoVel.AndroidHost;
using Xam.Forms.Labs.Mvvm;

namespace GarnoVel.LogViewer
{
    static class Program
    {
        static int Main()
        {
            Screen.Start();
            Logger.Trace("first entry");
            Logger.Trace("second entry");
            ViewFactory.Register<LogViewerPage, LogViewerViewModel>();
            Xamarin.Forms.Application.Current.MainPage.Navigation.PushModalAsync(ViewFactory.CreatePage<LogViewerViewModel>());
            DeviceScreen.RunUntilIdle();
            Lines.Read(Console.In);
            Screen.Stop();
            return 0;
        }
    }
}
