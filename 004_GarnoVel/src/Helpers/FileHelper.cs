/*
 * Downloads a URL into a named file in the platform's local folder and returns the full path, or
 * null after alerting the user. It first secures storage-write permission, then resolves the
 * folder through the IFileManager dependency service and removes any old copy. It downloads under
 * a loading dialog, and judges success afterwards by the file's presence and size.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Core;
using Core.Logging;
using Core.Services;
using GarnoVel.LoanTracker.i18n;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarnoVel.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// localFile is a bare name joined to the local folder, and an empty name returns null
        /// before any prompt. When authenticatedCall is true, the SecurityAPI token is sent as a
        /// bearer Authorization header.
        /// </summary>
        public static async Task<string> DownloadFile(string url, string localFile, bool authenticatedCall = false)
        {
            try
            {
                var fileName = localFile;
                if (fileName.IsEmpty())
                {
                    return null;
                }

                var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageWrite>();
                if (status != PermissionStatus.Granted)
                {
                    Logger.Trace("Do not have permissions. requesting!!", nameof(DownloadFile));
                    status = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
                }

                if (status != PermissionStatus.Granted)
                {
                    Logger.Trace("Failed to get StorageWrite permissions!", nameof(DownloadFile));
                    await UserDialogs.Instance.AlertAsync(ErrorResources.PermissionFailed);
                    return null;
                }

                var fileProvider = DependencyService.Get<IFileManager>();

                var folder = fileProvider.GetLocalFolder();
                Logger.Trace("Folder found : " + folder, nameof(DownloadFile));

                fileName = Path.Combine(folder, fileName);
                // Deleting first means the File.Exists check after the download can only see a
                // file this call wrote.
                if (File.Exists(fileName))
                {
                    Logger.Trace("File exists and will be deleted", nameof(DownloadFile));
                    File.Delete(fileName);
                }

                string error = null;

                using (UserDialogs.Instance.Loading(string.Empty))
                {
                    try
                    {
                        await Task.Yield();
                        Logger.Trace("Downloading from from : " + url, nameof(DownloadFile));
                        Logger.Trace("Downloading file to : " + fileName, nameof(DownloadFile));

                        var wc = new WebClient();

                        if (authenticatedCall)
                        {
                            wc.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + LoanTracker.Services.SecurityAPI.Instance.AuthToken);
                        }

                        await wc.DownloadFileTaskAsync(new Uri(url), fileName);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                        // Download failures are not rethrown. The message is only traced, and the
                        // file checks below decide the outcome.
                        error = ex.Message;
                    }
                }

                Logger.Trace(error, nameof(DownloadFile));
                if (fileName.HasValue() && File.Exists(fileName))
                {
                    var length = fileProvider.GetFileSize(fileName);
                    // A file under 10 bytes counts as a failed API response: a 9-byte result shows
                    // ApiFailed and returns null, while a 10-byte one returns the path.
                    if (length < 10)
                    {
                        await UserDialogs.Instance.AlertAsync(ErrorResources.ApiFailed);
                        return null;
                    }

                    Logger.Trace("All good here!! Size = " + length, nameof(DownloadFile));
                    return fileName;
                }

                await UserDialogs.Instance.AlertAsync(ErrorResources.ApiFailed);
            }
            catch(Exception ex)
            {
                Logger.LogException(ex);
                await UserDialogs.Instance.AlertAsync("Sorry, we failed to download the file. Please try again.");
            }

            return null;
        }
    }
}
