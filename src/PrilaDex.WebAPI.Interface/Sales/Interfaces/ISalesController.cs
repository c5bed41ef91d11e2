/*
 * Declares the sales-document Web API actions. They fetch documents and corrections, list them by
 * date, buyer, recipient or dimension, and read related WZ and ZMO documents, correction sequences
 * and statuses. Others return markers, kinds, catalogs, PDFs, pages of documents and per-code
 * document types. Most lookups come in pairs: one takes a numeric id, the other a document number
 * with a buffer flag defaulting to false. Defaults declared here apply only when a method is
 * called through this interface type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using PrilaDex.WebAPI.Base.Enums;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Common.ViewModels.Aspects;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels.DocumentIssue;

namespace PrilaDex.WebAPI.Interface.Sales.Interfaces
{
    /// <summary>
    /// Akcje kontrolera SalesController
    /// </summary>
    public interface ISalesController
    {
        IHttpActionResult Get(int id);
        IHttpActionResult Get(string number, bool buffer = false);
        IHttpActionResult GetCorrection(int id);
        IHttpActionResult GetCorrection(string number, bool buffer = false);
        IHttpActionResult Get();
        /// <summary>
        /// Takes a required start date, unlike GetList, whose range bounds are optional.
        /// </summary>
        IHttpActionResult IncrementalSync(DateTime dateFrom);
        /// <summary>
        /// Both bounds are nullable and default to null, so the list can be requested with one,
        /// both or neither.
        /// </summary>
        IHttpActionResult GetList(DateTime? dateFrom = null, DateTime? dateTo = null);
        IHttpActionResult GetListByBuyer(int buyerId, DateTime? dateFrom = null, DateTime? dateTo = null);
        IHttpActionResult GetListByBuyer(string buyerCode, DateTime? dateFrom = null, DateTime? dateTo = null);
        IHttpActionResult GetListByRecipient(int recipientId, DateTime? dateFrom = null, DateTime? dateTo = null);
        IHttpActionResult GetListByRecipient(string recipientCode, DateTime? dateFrom = null, DateTime? dateTo = null);
        /// <summary>
        /// Matches on a dimension code and value; dictionaryValue is optional and defaults to null.
        /// </summary>
        IHttpActionResult GetListByDimension(string dimensionCode, string value, string dictionaryValue = null);
        IHttpActionResult GetWZ(int documentId);
        IHttpActionResult GetWZ(string documentNumber, bool buffer = false);
        IHttpActionResult GetZMO(int documentId);
        IHttpActionResult GetZMO(string documentNumber, bool buffer = false);
        IHttpActionResult GetCorrectionSequence(int documentId);
        IHttpActionResult GetCorrectionSequence(string documentNumber, bool buffer = false);
        IHttpActionResult GetStatus(int documentId);
        IHttpActionResult GetStatus(string documentNumber, bool buffer = false);
        IHttpActionResult GetMarkers();
        IHttpActionResult GetKinds();
        IHttpActionResult GetCatalogs();
        /// <summary>
        /// There are four PDF overloads, by id or by number with buffer. Two take a printNote flag
        /// defaulting to false; the other two take a PDFSettings object placed before the
        /// identifier.
        /// </summary>
        IHttpActionResult GetPDF(int documentId, bool printNote = false);
        IHttpActionResult GetPDF(string documentNumber, bool buffer = false, bool printNote = false);
        IHttpActionResult GetPDF(PDFSettings settings, int documentId);
        IHttpActionResult GetPDF(PDFSettings settings, string documentNumber, bool buffer = false);
        /// <summary>
        /// Pages by number and size with an ordering from Interface.Enums; the enum is qualified
        /// because Base.Enums is also imported.
        /// </summary>
        IHttpActionResult GetPagedDocument(int page, int size, Interface.Enums.enumOrderByType orderBy);
        IHttpActionResult GetDocumentTypesWithRange(FilterDocumentType filter, DateTime? dateFrom = null, DateTime? dateTo = null);
        /// <summary>
        /// The only asynchronous action in this interface.
        /// </summary>
        Task<IHttpActionResult> GetDocumentExternalMetadata();
        /// <summary>
        /// One parameterless action per document-type code, each returning the types for that code.
        /// </summary>
        IHttpActionResult GetDEXDocumentTypes();
        IHttpActionResult GetFVSMDocumentTypes();
        IHttpActionResult GetFVSDocumentTypes();
        IHttpActionResult GetFVWDocumentTypes();
        IHttpActionResult GetSKODocumentTypes();
        IHttpActionResult GetSKWDocumentTypes();
        IHttpActionResult GetPARDocumentTypes();
        IHttpActionResult GetSRSDocumentTypes();
        IHttpActionResult GetREXDocumentTypes();
        IHttpActionResult GetRUSDocumentTypes();
        IHttpActionResult GetWDTDocumentTypes();
        IHttpActionResult GetDXKDocumentTypes();
        IHttpActionResult GetPRKDocumentTypes();
        IHttpActionResult GetSRKDocumentTypes();
        IHttpActionResult GetRKSDocumentTypes();
        IHttpActionResult GetRXKDocumentTypes();
        IHttpActionResult GetFVMKDocumentTypes();
        IHttpActionResult GetFKSDocumentTypes();
        IHttpActionResult GetFKWDocumentTypes();
        IHttpActionResult GetSKKDocumentTypes();
        IHttpActionResult GetSKWKDocumentTypes();
        IHttpActionResult GetWKSDocumentTypes();
        IHttpActionResult GetWDTKDocumentTypes();
        /// <summary>
        /// Keyed by document type id rather than by code like the actions above.
        /// </summary>
        IHttpActionResult GetDocumentSeries(int documentTypeId);
    }
}
