/*
 * Shows a page whose only behaviour is titling itself with the create-new-account resource text.
 */
using Core;

using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class AccountNotFoundViewModel : CoreViewModel
    {
        public AccountNotFoundViewModel()
        {
            Title = TitleResources.CreateNewAccount;
        }
    }
}
