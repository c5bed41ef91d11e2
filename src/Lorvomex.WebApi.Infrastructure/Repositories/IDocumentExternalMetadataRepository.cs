using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Lorvomex.WebApi.Infrastructure.Repositories
{
    /// <summary>
    /// Rows are addressed in two ways: by Oid for save and update, and by the DocumentId and
    /// DocumentType pair for lookup and delete. Every member except the type lookup comes in a
    /// synchronous and an asynchronous form with the same arguments, and the asynchronous forms
    /// take an optional cancellation token. The type lookup returns a list because many documents
    /// can share one type, while the pair lookups return a single object. Bulk save accepts any
    /// IEnumerable of models.
    /// </summary>
    public interface IDocumentExternalMetadataRepository : IGenericRepository<DocumentExternalMetadataModel>
    {
        /// <summary>
        /// Zwraca listę dokumentów type n
        /// </summary>
        /// <param name="documentType"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<List<DocumentExternalMetadataModel>> GetDocumentExternalByDocumentTypeAsync(int documentType, CancellationToken cancellationToken = default);

        /// <summary>
        /// Zwraca obiekt z bazy danych na podstawie pola DocumentId i DocumentType
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="documentType"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task<DocumentExternalMetadataModel> GetDocumentExternalMetadataByDocumentIdAndDocumentTypeAsync(int documentId, int documentType, CancellationToken cancellationToken = default);


        /// <summary>
        /// Zwraca obiekt z bazy danych na podstawie pola DocumentId i DocumentType
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="documentType"></param>
        /// <returns></returns>
        DocumentExternalMetadataModel GetDocumentExternalMetadataByDocumentIdAndDocumentType(int documentId, int documentType);

        /// <summary>
        /// Usuwa obiekt z bazy danych na podstawie pola DocumentId i DocumentType
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="documentType"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task DeleteDocumentExternalMetadataByDocumentIdAndDocumentTypeAsync(int documentId, int documentType, CancellationToken cancellationToken = default);

        /// <summary>
        /// Usuwa obiekt z bazy danych na podstawie pola DocumentId i DocumentType
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="documentType"></param>
        /// <returns></returns>
        void DeleteDocumentExternalMetadataByDocumentIdAndDocumentType(int documentId, int documentType);
        /// <summary>
        /// Dodaje/modyfikuje element na podstawie Oid
        /// </summary>
        /// <param name="documentExternalMetadataModel"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task SaveOrUpdateObjectAsync(DocumentExternalMetadataModel documentExternalMetadataModel, CancellationToken cancellationToken = default);

        /// <summary>
        /// Dodaje/modyfikuje element na podstawie Oid
        /// </summary>
        /// <param name="documentExternalMetadataModel"></param>
        void SaveOrUpdateObject(DocumentExternalMetadataModel documentExternalMetadataModel);

        /// <summary>
        /// Dodaje/modyfikuje kilka elementow
        /// </summary>
        /// <param name="documentExternalMetadataModels"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Task SaveOrUpdateObjectsAsync(IEnumerable<DocumentExternalMetadataModel> documentExternalMetadataModels, CancellationToken cancellationToken = default);

        /// <summary>
        /// Dodaje/modyfikuje kilka elementow
        /// </summary>
        /// <param name="documentExternalMetadataModels"></param>
        void SaveOrUpdateObjects(IEnumerable<DocumentExternalMetadataModel> documentExternalMetadataModels);
    }
}
