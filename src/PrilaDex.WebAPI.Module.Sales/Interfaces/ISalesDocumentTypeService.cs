/*
 * Lists document types, either by document character code or through one fixed getter per type
 * family, and the series under a given type id. It also answers whether a document type code
 * allows a third-party contractor.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.Module.Sales.Interfaces
{
    public interface ISalesDocumentTypeService
    {
        /// <summary>
        /// Filters by an integer document character, while the named getters below take no
        /// arguments.
        /// </summary>
        List<DocumentType> GetDocumentTypes(int documentCharacter);
        List<DocumentSeries> GetDocumentSeries(int documentTypeId);

        List<DocumentType> GetDEXDocumentTypes();
        List<DocumentType> GetDXKDocumentTypes();
        List<DocumentType> GetFKSDocumentTypes();
        List<DocumentType> GetFKWDocumentTypes();
        List<DocumentType> GetFVMKDocumentTypes();
        List<DocumentType> GetFVSDocumentTypes();
        List<DocumentType> GetFVSMDocumentTypes();
        List<DocumentType> GetFVWDocumentTypes();
        List<DocumentType> GetPARDocumentTypes();
        List<DocumentType> GetPRKDocumentTypes();
        List<DocumentType> GetREXDocumentTypes();
        List<DocumentType> GetRKSDocumentTypes();
        List<DocumentType> GetRUSDocumentTypes();
        List<DocumentType> GetRXKDocumentTypes();
        List<DocumentType> GetSKKDocumentTypes();
        List<DocumentType> GetSKODocumentTypes();
        List<DocumentType> GetSKWDocumentTypes();
        List<DocumentType> GetSKWKDocumentTypes();
        List<DocumentType> GetSRKDocumentTypes();
        List<DocumentType> GetSRSDocumentTypes();
        List<DocumentType> GetWDTDocumentTypes();
        List<DocumentType> GetWDTKDocumentTypes();
        List<DocumentType> GetWKSDocumentTypes();

        /// <summary>
        /// Takes the type's string code, not an integer id as GetDocumentSeries does.
        /// </summary>
        bool IsThirdPartyContractorEnabledForDocumentType(string documentTypeCode);
    }
}
