/*
 * Page whose code-behind only loads its compiled XAML layout.
 */
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EducationPage : ExtendedContentPage
    {
        public EducationPage()
        {
            InitializeComponent();
        }
    }
}
