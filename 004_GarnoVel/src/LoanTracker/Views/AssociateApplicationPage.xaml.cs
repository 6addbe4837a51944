/*
 * Code-behind for a page derived from ExtendedContentPage whose constructor only loads the layout
 * declared in its XAML.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;
using Core.Views;
using GarnoVel.LoanTracker.Controls;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.ViewModels;

namespace GarnoVel.LoanTracker.Views  {
    public partial class AssociateApplicationPage : ExtendedContentPage
    {
        public AssociateApplicationPage()
        {
            // Builds the XAML-declared content; named elements of the page stay null until this
            // call runs.
            InitializeComponent();
        }
    }
}
