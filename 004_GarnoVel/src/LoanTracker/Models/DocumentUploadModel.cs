/*
 * Models for picking and uploading documents. DocumentTypeModel wraps a DocumentTypeResponse as a
 * list item with a selection flag, a status and a chosen DocumentModel. DocumentModel holds a
 * file's name, content and content type. DocumentRequestModel is the upload payload, and
 * UploadDocumentResponseModel reports success for each type with an id. IsSelected and the
 * DocumentModel fields use the CoreViewModel GetProperty and SetProperty helpers; the other
 * properties are plain auto-properties.
 */
using Core;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.Models
{
    public class DocumentTypeModel : CoreViewModel
    {
        public bool IsSelected { get => GetProperty<bool>(); set => SetProperty(value); }

        public string TypeName { get; set; }

        public int TypeId { get; set; }

        public DocumentStatus Status { get; set; }

        public long Id { get; set; }

        public DocumentModel SelectedDocument { get; set; }

        public DocumentTypeResponse Model;

        public DocumentTypeModel()
        {
            Model = new DocumentTypeResponse();
        }

        /// <summary>
        /// Copies only TypeId, TypeName and Status from the response. Id, SelectedDocument and
        /// IsSelected keep their defaults.
        /// </summary>
        public DocumentTypeModel(DocumentTypeResponse documentType)
        {
            TypeId = documentType.TypeId;
            TypeName = documentType.TypeName;
            Status = documentType.Status;
        }
    }

    public class DocumentModel : CoreViewModel
    {
        public string Name { get => GetProperty<string>(); set => SetProperty(value); }

        public string Content { get => GetProperty<string>(); set => SetProperty(value); }

        public string ContentType { get => GetProperty<string>(); set => SetProperty(value); }

        /// <summary>
        /// True only when Name, Content and ContentType are all non-null and non-empty; a value of
        /// only whitespace still counts as present.
        /// </summary>
        public bool IsValidDocument => !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Content) && !string.IsNullOrEmpty(ContentType);

        public ICommand CheckedChangedCommand => GetCommand(OnDocTypeSelectionChanged);

        internal void OnDocTypeSelectionChanged()
        {
        }
    }

    public class DocumentTypeResponse
    {
        public string TypeName { get; set; }

        public int TypeId { get; set; }

        /// <summary>
        /// A new response starts as YetToUpload unless the incoming data sets another status.
        /// </summary>
        public DocumentStatus Status { get; set; } = DocumentStatus.YetToUpload;
    }

    public class DocumentRequestModel
    {
        /// <summary>
        /// TypeId is a long here but an int in DocumentTypeResponse and
        /// UploadDocumentResponseModel.
        /// </summary>
        public long TypeId { get; set; }

        public string Name { get; set; }

        public string Content { get; set; }

        public string ContentType { get; set; }

        public long CustomerId { get; set; }

        public int AccountId { get; set; }

        public int BranchId { get; set; }
    }
    public class UploadDocumentResponseModel
    {
        public int TypeId { get; set; }

        public long Id { get; set; }

        public bool UploadSucceeded { get; set; }
    }
}
