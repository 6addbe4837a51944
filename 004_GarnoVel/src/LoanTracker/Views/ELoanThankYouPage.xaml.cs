/*
 * Code-behind for a page whose constructor, here, only builds the layout declared in its XAML
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GarnoVel.LoanTracker.ViewModels;
using GarnoVel.LoanTracker.i18n;
using Acr.UserDialogs;
using GarnoVel.LoanTracker.Enums;
using Core.Domain;
using Core;
using Core.Services;
using GarnoVel.LoanTracker.Models;
using Core.Helpers;
using Xamarin.Essentials;
using Microsoft.AppCenter.Crashes;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    public partial class ELoanThankYouPage : ExtendedContentPage
    {
        public ELoanThankYouPage()
        {
            // Loads the markup's controls, so code that uses named elements must run after this
            // call, or those fields are still null.
            InitializeComponent();
        }
    }
}
