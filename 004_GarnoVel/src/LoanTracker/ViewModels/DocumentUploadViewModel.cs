/*
 * Drives a document-upload screen. The user picks a file, a library photo or a camera shot, and
 * the result is checked and staged. On submit it is checked against a selected document type,
 * optionally recompressed, and sent to one of two upload services. OnUpload fills Document,
 * _originalFileUploaded and the display properties through UpdateDocumentObject; OnSubmit reads
 * them back and OnClear resets them, so submitting depends on an earlier staging step. Limits,
 * accepted type lists and compression settings are read once from App.Instance.AppFeatures in the
 * constructor, and the two area helpers set ShowStagingArea and ShowUploadArea as opposites.
 */
using System;
using GarnoVel.LoanTracker.Models;
using System.Collections.Generic;
using GarnoVel.LoanTracker.i18n;
using System.Windows.Input;
using GarnoVel.LoanTracker.Services;
using Xamarin.Forms;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Core.Services;
using Acr.UserDialogs;
using Core.Logging;
using Core.Models;
using Core;
using Xamarin.Essentials;

namespace GarnoVel.LoanTracker.ViewModels {

    public class DocumentUploadViewModel : CoreViewModel {
        /// <summary>
        /// Extensions that mark a file as an image when IsImage is given a file name; IsImage
        /// lowercases the extension before the lookup, so ".JPG" matches.
        /// </summary>
        List<string> _imageTypeExtensions = new List<string>() { ".png", ".jpeg", ".jpg", ".gif", ".bmp", ".heic", ".tiff" };
        /// <summary>
        /// Type lists from feature settings, passed to the file picker; IsImageFormatSupported also
        /// reads the Android list to decide which image types are supported.
        /// </summary>
        readonly IEnumerable<string> _androidAcceptableList;
        readonly IEnumerable<string> _iOsAcceptableList;
        readonly int _oneKb = 1024;
        /// <summary>
        /// Upload cap in kilobytes; FileSizeLimitInMb divides it by 1024 with integer truncation,
        /// so 5120 gives 5 and 5000 gives 4.
        /// </summary>
        readonly int _fileSizeLimitInKb;
        readonly IImageCompressionService _imageCompressionService;
        /// <summary>
        /// Raw bytes of the staged media, kept so OnSubmit can compress or size-check the original
        /// rather than the Base64 text in Document.Content; set to null by OnClear.
        /// </summary>
        byte[] _originalFileUploaded;
        /// <summary>
        /// Passed with the kilobyte limit to the compression service when an image is submitted.
        /// </summary>
        readonly int _baseImageCompressionStartPercent;
        readonly bool _isImageCompressionEnabled;
        readonly string _uploadFileMaxMessage;
        readonly IMediaService _mediaService;
        readonly IDeviceInformation _deviceInformation = DependencyService.Get<IDeviceInformation>();

        public ICommand UploadCommand => GetCommand(() => EnsureSingle(OnUpload), "UploadCommand");
        public ICommand ClearCommand => GetCommand(OnClear, "ClearCommand");
        public ICommand SubmitCommand => GetCommand(() => EnsureSingle(OnSubmit), "SubmitCommand");

        public DocumentModel Document {
            get => GetProperty<DocumentModel>();
            set => SetProperty(value);
        }

        public List<DocumentTypeModel> DocumentTypes {
            get => GetProperty<List<DocumentTypeModel>>();
            set => SetProperty(value);
        }

        public ImageSource SelectedImageSource {
            get => GetProperty<ImageSource>();
            set => SetProperty(value);
        }

        public string SelectedFilePath {
            get => GetProperty<string>();
            set => SetProperty(value);
        }

        public string SelectedFileName {
            get => GetProperty<string>();
            set => SetProperty(value);
        }

        public DocumentTypeModel PreviousElement { get; set; }

        public bool ShowStagingArea {
            get => GetProperty<bool>();
            set => SetProperty(value);
        }

        public bool ShowUploadArea {
            get => GetProperty<bool>();
            set => SetProperty(value);
        }

        /// <summary>
        /// Computed from DocumentTypes and Document, so it raises no change notification itself;
        /// UpdateDocumentObject and OnDocTypeSelectionChanged raise it by hand.
        /// </summary>
        public bool IsUploadEnabled => DocumentTypes.Any(d => d.IsSelected) && Document.IsValidDocument;

        public string FileLimitDisclaimerText { get; set; }
        public int FileSizeLimitInMb => _fileSizeLimitInKb / _oneKb;

        public LoanApplicationModel LoanApplication { get; set; }

        public bool IsFileIconVisible {
            get => GetProperty<bool>();
            set => SetProperty(value);
        }

        public DocumentUploadViewModel() {
            Title = TitleResources.UploadDocuments;
            LoanApplication = App.Instance.LoanApplication;

            _fileSizeLimitInKb = App.Instance.AppFeatures.DocumentUploadFeature.FileSizeLimitInKb;
            _androidAcceptableList = App.Instance.AppFeatures.DocumentUploadFeature.AndroidAcceptableList;
            _iOsAcceptableList = App.Instance.AppFeatures.DocumentUploadFeature.IosAcceptableList;
            FileLimitDisclaimerText = string.Format(MessageResources.FileLimitDisclaimerText, FileSizeLimitInMb);

            // Each App entry is wrapped in a new DocumentTypeModel; a null App list yields an
            // empty list, so IsUploadEnabled, OnSubmit and OnClear can still enumerate it.
            DocumentTypes = App.Instance.DocumentTypes == null ? new List<DocumentTypeModel>() : App.Instance.DocumentTypes.Select(d => new DocumentTypeModel(d)).ToList();
            ShowUploadHideStageArea();
            Document = new DocumentModel();

            _imageCompressionService = DependencyService.Get<IImageCompressionService>();
            _baseImageCompressionStartPercent = App.Instance.AppFeatures.DocumentUploadFeature.ImageBaseCompressionStartPercent;
            _isImageCompressionEnabled = App.Instance.AppFeatures.DocumentUploadFeature.ImageCompressionEnabled;
            _uploadFileMaxMessage = string.Format(MessageResources.UploadFileMaxMessage, FileSizeLimitInMb);
            _mediaService = new MediaService();
        }

        /// <summary>
        /// Shows the three pick options and runs the matching media service call, then screens the
        /// result. A denied permission offers the app settings page. On iOS, an unsupported image
        /// type or an oversized non-image is rejected and cleared before staging. Images are
        /// size-checked later, in OnSubmit, after optional compression.
        /// </summary>
        async Task OnUpload() {
            Logger.Trace("Upload clicked.");
            MediaResult mediaResult = null;
            var result = await DisplayActions(LabelResources.UploadDocument, LabelResources.cancel, null, GetPickOptions());

            // A dismissed sheet gives null or empty and the cancel button gives its label; both
            // return with the current staging untouched.
            if (string.IsNullOrEmpty(result) || result.Equals(LabelResources.cancel, StringComparison.OrdinalIgnoreCase)) {
                return;
            }

            try {
                if (result.Equals(LabelResources.ChooseFromLibrary, StringComparison.OrdinalIgnoreCase)) {
                    mediaResult = await _mediaService.PickFileAsync(_iOsAcceptableList, _androidAcceptableList);
                }
                else if (result.Equals(LabelResources.ChooseFromPhotoLibrary, StringComparison.OrdinalIgnoreCase)) {
                    mediaResult = await _mediaService.PickPhotoAsync();
                }
                else if (result.Equals(LabelResources.TakeAPicture, StringComparison.OrdinalIgnoreCase)) {
                    mediaResult = await _mediaService.TakePhotoAsync();
                }

                // mediaResult stays null when the service returns nothing or the choice matched
                // none of the three labels, and then nothing is staged and no alert is shown.
                if (mediaResult != null) {
                    // Camera and Storage get their own messages; any other denied permission falls
                    // to the photos message.
                    if (mediaResult.Permission != null && mediaResult.Permission.PermissionStatus == PermissionStatus.Denied) {
                        string message;
                        if (mediaResult.Permission.Permission == PermissionsEnum.Camera) {
                            message = MessageResources.AllowCameraMessage;
                        }
                        else if (mediaResult.Permission.Permission == PermissionsEnum.Storage) {
                            message = MessageResources.AllowStorageMessage;
                        }
                        else {
                            message = MessageResources.AllowPhotosMessage;
                        }

                        // DisplayAlert returns true when the accept button, GoToSettings here, is
                        // pressed.
                        if (await Application.Current.MainPage.DisplayAlert(TitleResources.PermissionRequired, message, ButtonResources.GoToSettings, ButtonResources.Cancel)) {
                            _deviceInformation.OpenAppSettings();
                        }

                        return;
                    }

                    // No file name is passed, so only a content type starting with "image" counts
                    // as an image; "image/webp" absent from the Android list would fail
                    // IsImageFormatSupported and be cleared.
                    if (Device.RuntimePlatform.Equals("iOS") && IsImage(mediaResult.ContentType) && !IsImageFormatSupported(mediaResult.ContentType)) {
                        await DisplayAlert(ErrorResources.Failed,
                                           MessageResources.FileNotSupported, ButtonResources.Ok, true);
                        OnClear();
                        return;
                    }
                    // Non-images are measured by raw byte length, e.g. 6,000,000 bytes is 5859 KB
                    // and fails a 5120 KB limit.
                    if (Device.RuntimePlatform.Equals("iOS") && !IsImage(mediaResult.ContentType) && !IsFileValidFileSize(mediaResult.Source.Length)) {
                        Logger.Trace("file size display error start");
                        await DisplayAlert(ErrorResources.Failed,
                                           _uploadFileMaxMessage, ButtonResources.Ok, true);
                        Logger.Trace("file size display error end");
                        OnClear();
                        return;
                    }

                    UpdateDocumentObject(mediaResult);
                }
            }
            catch (Exception ex) {
                Logger.LogException(ex);
                await DisplayAlert(ErrorResources.Failed, ErrorResources.SomethingWentWrongText, ButtonResources.Ok, true);
            }
        }


        /// <summary>
        /// Copies the picked media into Document and the bound display properties. Content holds
        /// the Base64 text of the bytes, while _originalFileUploaded keeps the raw bytes for
        /// OnSubmit. IsFileIconVisible is true for non-images and for image types
        /// IsImageFormatSupported rejects.
        /// </summary>
        private void UpdateDocumentObject(MediaResult mediaResult) {
            ShowUploadArea = false;
            Document.ContentType = mediaResult.ContentType;
            SelectedFilePath = mediaResult.Path;
            SelectedFileName = mediaResult.Name;
            Document.Name = mediaResult.Name;
            SelectedImageSource = ImageSource.FromFile(mediaResult.Path);
            OnPropertyChanged(nameof(SelectedImageSource));
            ShowStageHideUploadArea();
            Document.Content = Convert.ToBase64String(mediaResult.Source);

            IsFileIconVisible = !IsImage(mediaResult.ContentType) || !IsImageFormatSupported(mediaResult.ContentType);
            OnPropertyChanged(nameof(IsFileIconVisible));
            // IsUploadEnabled depends on Document, whose fields just changed, so its notification
            // has to be raised here.
            OnPropertyChanged(nameof(IsUploadEnabled));
            OnPropertyChanged(nameof(SelectedFileName));

            _originalFileUploaded = mediaResult.Source;
        }

        /// <summary>
        /// Returns true if media content type or name extension is an image else false.
        /// </summary>
        bool IsImage(string contentType, string fileName = "") {
            // Either test suffices: a content type beginning with "image" in any case, or a listed
            // extension. For "application/octet-stream" with "scan.HEIC", the extension lowercases
            // to ".heic" and the result is true.
            string extension = string.Empty;
            if (!string.IsNullOrEmpty(fileName)) {
                extension = Path.GetExtension(fileName);
            }

            if (contentType.StartsWith("image", StringComparison.OrdinalIgnoreCase) || (!string.IsNullOrEmpty(extension) && _imageTypeExtensions.Contains(extension.ToLower()))) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A bare "image" type passes at once; otherwise the type must equal, ignoring case, an
        /// Android list entry that starts with "image". With "image/png" and "application/pdf"
        /// listed, "IMAGE/PNG" passes and "image/heic" fails; a null list fails all but bare
        /// "image".
        /// </summary>
        bool IsImageFormatSupported(string contentType) {
            if (contentType.Equals("image", StringComparison.OrdinalIgnoreCase)) {
                return true;
            }

            if (_androidAcceptableList != null && _androidAcceptableList.Where(s => s.StartsWith("image")).Any(s => s.Equals(contentType, StringComparison.OrdinalIgnoreCase)))
                return true;

            return false;
        }

        string[] GetPickOptions() {
            var options = new List<string>() {
                LabelResources.ChooseFromLibrary,
                LabelResources.ChooseFromPhotoLibrary,
                LabelResources.TakeAPicture
            };

            return options.ToArray();
        }
        /// <summary>
        /// Integer division drops the remainder before comparing, so 5,243,903 bytes gives 5120 KB
        /// and passes a 5120 KB limit, while 5,243,904 gives 5121 and fails.
        /// </summary>
        bool IsFileValidFileSize(int byteLength) {
            return byteLength / _oneKb <= _fileSizeLimitInKb;
        }

        /// <summary>
        /// Requires a selected type and a valid document. Images must be a supported format; when
        /// compression is enabled they are recompressed from _originalFileUploaded, re-checked
        /// against the limit and relabelled as JPEG. Non-images are size-checked from the original
        /// bytes. With compression disabled, an image is sent as staged with no size check here.
        /// </summary>
        async Task OnSubmit() {
            // If several types are flagged, the first one is used.
            DocumentTypeModel selectedType = DocumentTypes.FirstOrDefault(d => d.IsSelected);
            if (selectedType == null) {
                await DisplayAlert(ErrorResources.NoDocSelectedTitle, ErrorResources.SelectDocType, ButtonResources.Ok);
                return;
            }

            if (!Document.IsValidDocument) {
                await DisplayAlert(ErrorResources.NoDocSelectedTitle, ErrorResources.NoDocSelectedMessage, ButtonResources.Ok);
                return;
            }

            // The file name is passed here, so a non-image content type with an image extension
            // takes this branch; "application/octet-stream" named "photo.png" enters and then
            // fails IsImageFormatSupported.
            if (IsImage(Document.ContentType, Document.Name)) {
                if (!IsImageFormatSupported(Document.ContentType)) {
                    await DisplayAlert(ErrorResources.Failed, MessageResources.FileNotSupported, ButtonResources.Ok);
                    OnClear();
                    return;
                }
                if (_isImageCompressionEnabled) {
                    var compressedImageArray = _imageCompressionService.CompressImage(_originalFileUploaded, _baseImageCompressionStartPercent, _fileSizeLimitInKb);
                    // A null result means compression produced nothing; unlike the other failures
                    // here, this path does not call OnClear, so the staged file stays.
                    if (compressedImageArray == null) {
                        await DisplayAlert(MessageResources.UploadFailedTitle, MessageResources.UploadFailedCompressMessage, ButtonResources.Ok);
                        return;
                    }

                    if (!IsFileValidFileSize(compressedImageArray.Length)) {
                        await DisplayAlert(MessageResources.UploadFailedTitle, _uploadFileMaxMessage, ButtonResources.Ok);
                        OnClear();
                        return;
                    }

                    // Content, content type and name are rewritten together so the request
                    // describes JPEG data; "receipt.png" becomes "receipt.jpeg".
                    Document.Content = Convert.ToBase64String(compressedImageArray);
                    Document.ContentType = "image/jpeg";
                    MakeImageJpeg(Document);
                }
            }
            else {
                if (!IsFileValidFileSize(_originalFileUploaded.Length)) {
                    await DisplayAlert(MessageResources.UploadFailedTitle, _uploadFileMaxMessage, ButtonResources.Ok);
                    OnClear();
                    return;
                }
            }

            // The loading dialog is disposed when the using block ends, before any result alert. A
            // LoanApplication from App selects the anonymous service with its access token.
            // Otherwise the current loan and branch supply the ids, and int.Parse throws if either
            // string is not a number.
            ApiResponse<BaseApiResponse> download;
            using (UserDialogs.Instance.Loading(string.Empty)) {
                if (LoanApplication != null) {
                    download = await LoanApplicationAnonymousService.Instance.UploadDocuments(new DocumentRequestModel {
                        CustomerId = LoanApplication.CustomerId,
                        AccountId = LoanApplication.ApplicationId,
                        Name = Document.Name,
                        TypeId = selectedType.TypeId,
                        Content = Document.Content,
                        ContentType = Document.ContentType
                    }, LoanApplication.AccessToken);
                }
                else {
                    var model = App.Instance.GetOrSetCurrentLoanAndMyBranch();
                    download = await SecurityAPI.Instance.UploadDocuments(new DocumentRequestModel {
                        BranchId = int.Parse(model.BranchId),
                        CustomerId = 0,
                        AccountId = int.Parse(model.AccountId),
                        Name = Document.Name,
                        TypeId = selectedType.TypeId,
                        Content = Document.Content,
                        ContentType = Document.ContentType
                    });
                }
            }

            // On success a confirmation is shown and the screen is cleared for the next document.
            if (download.Success) {
                await DisplayAlert(MessageResources.UploadSuccessTitle, string.Empty, ButtonResources.Ok);
                OnClear();
                return;
            }

            // A 401 or 400 response shows the failure alert and then replaces this page with
            // AssociateApplicationViewModel; other failures keep the page and its staged file.
            if (download.StatusCode == HttpStatusCode.Unauthorized || download.StatusCode == HttpStatusCode.BadRequest) {
                await DisplayAlert(MessageResources.UploadFailedTitle, MessageResources.UploadFailedMessage, ButtonResources.Ok);
                await Navigation.ReplaceAsync(new AssociateApplicationViewModel());
                return;
            }
            await DisplayAlert(MessageResources.UploadFailedTitle, MessageResources.UploadFailedMessage, ButtonResources.Ok);
        }

        /// <summary>
        /// Path.ChangeExtension replaces the last extension or appends one when there is none; an
        /// empty or null name is left alone.
        /// </summary>
        void MakeImageJpeg(DocumentModel document) {
            if (!string.IsNullOrEmpty(document.Name)) {
                document.Name = Path.ChangeExtension(document.Name, ".jpeg");
            }
        }

        /// <summary>
        /// Drops the staged bytes, preview, file name and path, unselects all document types, swaps
        /// in a fresh Document and returns to the upload area; the preview gets an empty-stream
        /// source rather than null.
        /// </summary>
        void OnClear() {
            _originalFileUploaded = null;
            SelectedImageSource = ImageSource.FromStream(() => new MemoryStream());
            SelectedFilePath = string.Empty;
            SelectedFileName = string.Empty;
            ShowUploadHideStageArea();
            DocumentTypes.ForEach(d => {
                d.IsSelected = false;
            });
            Document = new DocumentModel();
        }

        void ShowStageHideUploadArea() {
            ShowStagingArea = true;
            ShowUploadArea = false;
        }

        void ShowUploadHideStageArea() {
            ShowStagingArea = false;
            ShowUploadArea = true;
        }

        /// <summary>
        /// Refreshes IsUploadEnabled after a DocumentTypeModel selection flag changes, since this
        /// class does not observe that flag on its own.
        /// </summary>
        internal void OnDocTypeSelectionChanged() {
            OnPropertyChanged(nameof(IsUploadEnabled));
        }

        /// <summary>
        /// On the root page, back toggles the side menu and reports the press as handled; otherwise
        /// the base class decides.
        /// </summary>
        public override bool HandleBackPressed(Page page) {
            if (IsRoot) {
                App.Instance.ToggleMenu();
                return true;
            }

            return base.HandleBackPressed(page);
        }
    }
}
