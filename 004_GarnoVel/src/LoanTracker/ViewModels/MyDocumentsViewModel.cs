/*
 * Loads the current loan's documents into a bindable list and opens a signed copy of a tapped
 * document in a web view page. LoadDocumentsCommand runs GetLoanDocuments, which collapses and
 * clears the list and then fetches documents for the loan's account and branch. The collection is
 * replaced only when at least one document comes back. IsExpanded and IsDocumentsEmpty follow that
 * result. OpenDocumentCommand passes the tapped DocumentResponse to OpenDocument, which requests
 * the signed document by envelope id and pushes a DocusignWebViewViewModel on the returned URL.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using System.Linq;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class MyDocumentsViewModel : Core.CoreViewModel
    {
        private bool _isExpanded;
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                raisePropertyChanged(nameof(IsExpanded));
            }
        }

        /// <summary>
        /// Kept in the base class property store; the private setter means only this class swaps
        /// the instance, which GetLoanDocuments does when documents arrive.
        /// </summary>
        public Core.ObservableCollectionFast<DocumentResponse> MyDocuments
        {
            get { return GetProperty<Core.ObservableCollectionFast<DocumentResponse>>(); }
            private set { SetProperty(value); }
        }

        private bool isDocumentsEmpty;
        public bool IsDocumentsEmpty
        {
            get { return isDocumentsEmpty; }
            set { isDocumentsEmpty = value; raisePropertyChanged(nameof(IsDocumentsEmpty)); }
        }

        public ICommand OpenDocumentCommand
        {
            get
            {
                // A new Command is built on every read of the property; its handler only awaits
                // OpenDocument for the bound item.
                return new Command<DocumentResponse>(async (DocumentResponse document) =>
                {
                    await OpenDocument(document);
                });
            }
        }

        public ICommand LoadDocumentsCommand { get; protected set; }

        public MyDocumentsViewModel()
        {
            Title = i18n.TitleResources.MyDocuments;

            MyDocuments = new Core.ObservableCollectionFast<DocumentResponse>();

            LoadDocumentsCommand = new Core.AsyncCommand(GetLoanDocuments);
        }

        async Task OpenDocument(DocumentResponse document)
        {
            // A null item or one without an envelope id is ignored with no message, because the
            // signed-document request is keyed by that id.
            if (document == null || string.IsNullOrEmpty(document.EnvelopeId))
                return;

            // The loading dialog is disposed when the using block ends, so it closes whether or
            // not a page is pushed.
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                var response = await new ELoanApi().GetSignedDocument(document.EnvelopeId);
                // A failed call or an empty URL leaves the user on this page with no alert. The
                // pushed title is the name plus CreatedOn in short date format ("d").
                if (response.Success && !string.IsNullOrEmpty(response.Data))
                {
                    await Navigation.PushAsync<DocusignWebViewViewModel>(new DocusignWebViewViewModel
                    {
                        SourceUrl = response.Data,
                        Title = $"{document.Name} {document.CreatedOn:d}"
                    });
                }
            }
        }

        public async Task GetLoanDocuments()
        {
            // The list is collapsed and emptied first, so documents from an earlier load never
            // remain when there is no loan, the call fails or nothing comes back.
            IsExpanded = false;
            MyDocuments.Clear();
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                var loan = App.Instance.CurrentLoan;
                if (loan != null)
                {
                    var myDocuments = await SecurityAPI.Instance.GetAllDocuments(loan.AccountId, loan.BranchId);
                    if (myDocuments.Success && myDocuments.Data.Any())
                    {
                        MyDocuments = new Core.ObservableCollectionFast<DocumentResponse>(myDocuments.Data);
                        IsExpanded = true;
                    }
                }
            }

            // Evaluated after the using block so it covers every outcome: no loan, a failed call
            // and an empty result all leave the cleared list and give true.
            IsDocumentsEmpty = !MyDocuments.Any();
        }

        public override bool HandleBackPressed(Page page)
        {
            // On a root page, back toggles the app menu and returns true to mark the press as
            // handled; otherwise the base class decides.
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }
    }
}
