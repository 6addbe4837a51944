/*
 * Dials a number after the user confirms a prompt that shows it formatted. If the resolved device
 * has no phone service, the global DependencyService instance is assigned to it. With no service
 * at all a warning is shown instead, and any exception is logged and swallowed.
 */
using System;
using System.Threading.Tasks;
using Xam.Forms.Labs.Services;
using Xamarin.Forms;
using Core.Logging;
using Core;
using Core.Views;

namespace GarnoVel.Helpers
{
    public class PhoneDialerHelper
    {
        public static async Task CallPhone(string phoneNumber)
        {
            try
            {
                var device = Resolver.Resolve<Xam.Forms.Labs.IDevice>();

                if(device.PhoneService == null)
                {
                    device.PhoneService = DependencyService.Get<IPhoneService>(DependencyFetchTarget.GlobalInstance);
                }

                if (device.PhoneService != null)
                {
                    if (await CoreViewModel.DisplayAlertPrompt(CoreViewModel.L("verifyCall") + "" + PhoneNumberConverter.PhoneNumber(phoneNumber) + " ?", "", "Yes", "No"))
                    {
						// The raw, unformatted number goes to analytics as the event label before
						// dialing.
						App.Instance.Analytics.SendEvent("Make Call", "Call a number", phoneNumber);
                        device.PhoneService.DialNumber(phoneNumber);
                    }
                }
                else
                {
                    await CoreViewModel.DisplayAlert("Warning", "cannotCall", "alertOK", false);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }

}
