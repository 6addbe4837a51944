/*
 * Shows three privacy and terms entries, each opening a fixed URL from Constants in an in-app
 * WebBrowserViewModel page. Each MenuItemModel carries a TapCommand built from its open method
 * wrapped in EnsureSingle. Setting SelectedItem runs the chosen item's command and resets the
 * selection. DownloadFile is a separate static helper that saves a URL into the app's local folder
 * and returns the full path, or null when it cannot.
 */
using Acr.UserDialogs;
using Core;
using Core.Logging;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using GarnoVel.LoanTracker.Models;
using System.Collections.Generic;
using GarnoVel.LoanTracker.i18n;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class PrivacyViewModel : Core.CoreViewModel
    {
        public List<MenuItemModel> MenuItems { get; set; }

        private MenuItemModel selectedItem;
        public MenuItemModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // The tapped item runs its own TapCommand, and the selection is then set back to
                // null and announced, so the list shows no highlighted row and the same row can be
                // chosen again.
                if (value != null)
                    value.TapCommand.Execute(value);
                selectedItem = null;

                raisePropertyChanged(nameof(SelectedItem));
            }
        }

        public PrivacyViewModel()
        {
            Title = LabelResources.MenuPrivacyAndTerms;

            MenuItems = new List<MenuItemModel>
            {
                new MenuItemModel
                {
                    // Each open method is passed through EnsureSingle, and GetCommand also
                    // receives the entry's label; Badge stays 0 for all three entries.
                    Name = LabelResources.PrivacyNotice,
                    TapCommand = GetCommand(() => EnsureSingle(openPrivacyNotice), LabelResources.PrivacyNotice),
                    Badge = 0
                },
                new MenuItemModel
                {
                    Name = LabelResources.PrivacyPolicy,
                    TapCommand = GetCommand(() => EnsureSingle(openPrivacyPolicy), LabelResources.PrivacyPolicy),
                    Badge = 0
                },
                new MenuItemModel
                {
                    Name = LabelResources.TermsOfUse,
                    TapCommand = GetCommand(()=>EnsureSingle(openMobileTermsOfUse), LabelResources.TermsOfUse),
                    Badge = 0
                }
            };
        }

        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        /// <summary>
        /// Returns null when localFile is empty, when storage write permission is not granted, or
        /// when no file exists after the download. For example, "a.pdf" becomes Path.Combine(local
        /// folder, "a.pdf").
        /// </summary>
        public static async Task<String> DownloadFile(string url, string localFile)
        {
            try
            {
                String fileName = localFile;

                if (fileName.IsEmpty())
                    return null;

                if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                {
                    return null;
                }

                string folder = DependencyService.Get<Core.Services.IFileManager>().GetLocalFolder();

                fileName = Path.Combine(folder, fileName);

                // An existing file is deleted first so the later File.Exists check reflects only
                // this download and cannot return an older copy.
                if (File.Exists(fileName))
                    File.Delete(fileName);

                string error = null;
                using (UserDialogs.Instance.Loading(string.Empty))
                {
                    try
                    {
                        // Returns control once before the download starts.
                        await Task.Yield();

                        var client = new WebClient();

                        await client.DownloadFileTaskAsync(new Uri(url), fileName);
                    }
                    catch (Exception ex1)
                    {
                        error = ex1.Message;
                    }
                }
                Logger.Trace(error);

                if (fileName.HasValue() && File.Exists(fileName))
                {
                    return fileName;
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                await UserDialogs.Instance.AlertAsync("Sorry, we failed to download the file. Please try again.");
            }

            return null;
        }

        #region Methods
        async Task openPrivacyNotice()
        {
            // Pushes the browser page with the privacy notice URL; the trace is written only after
            // the push has been awaited.
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel()
            {
                SourceUrl = Constants.PrivacyNoticeUrl,
                Title = LabelResources.PrivacyNotice
            });
            Logger.Trace("Open Privacy Notice Page");
        }

        async Task openPrivacyPolicy()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel()
            {
                SourceUrl = Constants.PrivacyPolicyUrl,
                Title = LabelResources.PrivacyPolicy
            });
            Logger.Trace("Open Privacy Policy Page");
        }

        async Task openMobileTermsOfUse()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel()
            {
                SourceUrl = Constants.TermsOfUseUrl,
                Title = LabelResources.TermsOfUse
            });

            Logger.Trace("Open Mobile Terms of use Page");
        }
        #endregion
    }
}
