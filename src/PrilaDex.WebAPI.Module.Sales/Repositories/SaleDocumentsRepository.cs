/*
 * Reads sale documents and sale corrections by id or by number, and renders them to PDF through
 * the report service. Every path first turns the id or number into a document id with
 * IsSaleDocumentExist, treating zero or less as not found. checkCharacter then rejects characters
 * outside the supported enums before any mapping or printing. Reads return null for a missing
 * document, while the print methods throw SaleDocumentNotFoundException. The report definition id
 * comes from the settings entry named by a report constant under the RepX module, and correction
 * positions are built by grouping rows by their number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using Lorvomex.WebAPI.Module.RepX.Services;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Services;

namespace PrilaDex.WebAPI.Module.Sales.Repositories
{
    /// <summary>
    /// Dokumenty sprzedaży od wersji 2026.1: odczyt przez procedury WS_Sales / WS_SaleCorrections (mapowanie SaleDocumentsProfile)
    /// oraz wydruki PDF z definicji RepX wskazanych w ustawieniach modułu RepX (SaleDocument, SaleCorrection, SaleTransaction, SaleTransactionCorrection).
    /// </summary>
    public class SaleDocumentsRepository : ISaleDocumentsRepository
    {
        /// <summary>
        /// Module name and keys that print looks up in settingsProvider; each key's value must
        /// parse to a positive report definition id.
        /// </summary>
        public const string SettingsModule = "RepX";
        public const string SaleDocumentReport = "SaleDocument";
        public const string SaleCorrectionReport = "SaleCorrection";
        public const string SaleTransactionReport = "SaleTransaction";
        public const string SaleTransactionCorrectionReport = "SaleTransactionCorrection";

        /// <summary>
        /// The Lazy dependencies are created only on first access through Value, so the correction
        /// adapter, mapper and report service are built only when a path actually uses them;
        /// settingsProvider is used directly.
        /// </summary>
        private readonly Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter;
        private readonly Lazy<SaleCorrectionDataAdapter> saleCorrectionDataAdapter;
        private readonly Lazy<IMapper> mapper;
        private readonly Lazy<IReportService> reportService;
        private readonly ISettingsProvider settingsProvider;

        /// <summary>
        /// Dependencies are stored as given and none is resolved here, so constructing the
        /// repository does no database work.
        /// </summary>
        public SaleDocumentsRepository(Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter, Lazy<SaleCorrectionDataAdapter> saleCorrectionDataAdapter,
            Lazy<IMapper> mapper, Lazy<IReportService> reportService, ISettingsProvider settingsProvider)
        {
            this.saleDocumentDataAdapter = saleDocumentDataAdapter;
            this.saleCorrectionDataAdapter = saleCorrectionDataAdapter;
            this.mapper = mapper;
            this.reportService = reportService;
            this.settingsProvider = settingsProvider;
        }

        #region Dokumenty

        /// <summary>
        /// Overloads without a token pass CancellationToken.None, and number lookups without a
        /// buffer argument pass false.
        /// </summary>
        public Task<SaleDocument> GetByIdAsync(int id) => GetByIdAsync(id, CancellationToken.None);

        public Task<SaleDocument> GetByIdAsync(int id, CancellationToken cancellationToken)
        {
            // Task.Run moves the synchronous adapter calls to the thread pool. The token only
            // prevents the work if it is cancelled before the task starts; it does not stop a
            // lookup already running.
            return Task.Run(() => getDocument(saleDocumentDataAdapter.Value.IsSaleDocumentExist(id)), cancellationToken);
        }

        public Task<SaleDocument> GetByDocNumberAsync(string number) => GetByDocNumberWithBufferAsync(number, false, CancellationToken.None);

        public Task<SaleDocument> GetByDocNumberAsync(string number, CancellationToken cancellationToken) => GetByDocNumberWithBufferAsync(number, false, cancellationToken);

        public Task<SaleDocument> GetByDocNumberWithBufferAsync(string number, bool buffer = false) => GetByDocNumberWithBufferAsync(number, buffer, CancellationToken.None);

        /// <summary>
        /// The buffer flag is passed unchanged to IsSaleDocumentExist, which decides how it affects
        /// the number search.
        /// </summary>
        public Task<SaleDocument> GetByDocNumberWithBufferAsync(string number, bool buffer, CancellationToken cancellationToken)
        {
            return Task.Run(() => getDocument(saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer)), cancellationToken);
        }

        /// <summary>
        /// Shared by all document reads. id is the result of IsSaleDocumentExist, so zero or a
        /// negative value means no document and yields null instead of an exception.
        /// </summary>
        private SaleDocument getDocument(int id)
        {
            if (id <= 0)
                return null;
            // Runs before mapping, so a document whose character is not in the supported or
            // advance-payment document enums throws NotSupportedDocumentCharacterException instead
            // of being returned.
            checkCharacter(id, false);
            var document = mapper.Value.Map<SaleDocument>(saleDocumentDataAdapter.Value.GetObject(id));
            // Positions are read with a second adapter call only when the header mapped to a
            // non-null document.
            if (document != null)
                document.Positions = mapper.Value.Map<List<SaleDocumentPosition>>(saleDocumentDataAdapter.Value.GetPositionList(id));
            return document;
        }

        #endregion

        #region Korekty

        public Task<SaleCorrection> GetCorrectionByIdAsync(int id) => GetCorrectionByIdAsync(id, CancellationToken.None);

        public Task<SaleCorrection> GetCorrectionByIdAsync(int id, CancellationToken cancellationToken)
        {
            // Existence is checked with the document adapter, exactly as for sale documents; only
            // reading the header and positions uses the correction adapter.
            return Task.Run(() => getCorrection(saleDocumentDataAdapter.Value.IsSaleDocumentExist(id)), cancellationToken);
        }

        public Task<SaleCorrection> GetCorrectionByDocNumberAsync(string number) => GetCorrectionByDocNumberWithBufferAsync(number, false, CancellationToken.None);

        public Task<SaleCorrection> GetCorrectionByDocNumberAsync(string number, CancellationToken cancellationToken) => GetCorrectionByDocNumberWithBufferAsync(number, false, cancellationToken);

        public Task<SaleCorrection> GetCorrectionByDocNumberWithBufferAsync(string number, bool buffer = false) => GetCorrectionByDocNumberWithBufferAsync(number, buffer, CancellationToken.None);

        public Task<SaleCorrection> GetCorrectionByDocNumberWithBufferAsync(string number, bool buffer, CancellationToken cancellationToken)
        {
            return Task.Run(() => getCorrection(saleDocumentDataAdapter.Value.IsSaleDocumentExist(number, buffer)), cancellationToken);
        }

        private SaleCorrection getCorrection(int id)
        {
            if (id <= 0)
                return null;
            // true limits accepted characters to the supported correction and advance-payment
            // correction enums.
            checkCharacter(id, true);
            var correction = mapper.Value.Map<SaleCorrection>(saleCorrectionDataAdapter.Value.GetObject(id));
            if (correction != null)
                correction.Positions = saleCorrectionDataAdapter.Value.GetPositionList(id)
                    .GroupBy(x => x.No).Select(x => mapper.Value.Map<SaleCorrectionPosition>(x)).ToList();
            return correction;
        }

        #endregion

        #region PDF

        /// <summary>
        /// Each PDF method only fixes the settings key and the correction flag passed on to
        /// checkCharacter: true for the two correction keys, false for the document and transaction
        /// keys.
        /// </summary>
        public Task<PDF> GeneratePDFSaleDocumentByDocIdAsync(CancellationToken cancellationToken, int documentId) => print(SaleDocumentReport, false, documentId, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentByDocIdWithDataAsync(CancellationToken cancellationToken, int documentId, PrintData data) => print(SaleDocumentReport, false, documentId, data, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentByDocNumberAsync(CancellationToken cancellationToken, string documentNumber, bool buffer = false) => print(SaleDocumentReport, false, documentNumber, buffer, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentByDocNumberWithDataAsync(CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false) => print(SaleDocumentReport, false, documentNumber, buffer, data, cancellationToken);

        public Task<PDF> GeneratePDFSaleDocumentCorrectionByDocIdAsync(CancellationToken cancellationToken, int documentId) => print(SaleCorrectionReport, true, documentId, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentCorrectionByDocIdWithDataAsync(CancellationToken cancellationToken, int documentId, PrintData data) => print(SaleCorrectionReport, true, documentId, data, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentCorrectionByDocNumberAsync(CancellationToken cancellationToken, string documentNumber, bool buffer = false) => print(SaleCorrectionReport, true, documentNumber, buffer, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentCorrectionByDocNumberWithDataAsync(CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false) => print(SaleCorrectionReport, true, documentNumber, buffer, data, cancellationToken);

        public Task<PDF> GeneratePDFSaleDocumentTransactionByDocIdAsync(CancellationToken cancellationToken, int documentId) => print(SaleTransactionReport, false, documentId, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionByDocNumberAsync(CancellationToken cancellationToken, string documentNumber, bool buffer = false) => print(SaleTransactionReport, false, documentNumber, buffer, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionByDocIdWithDataAsync(CancellationToken cancellationToken, int documentId, PrintData data) => print(SaleTransactionReport, false, documentId, data, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionByDocNumberWithDataAsync(CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false) => print(SaleTransactionReport, false, documentNumber, buffer, data, cancellationToken);

        public Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocIdAsync(CancellationToken cancellationToken, int documentId) => print(SaleTransactionCorrectionReport, true, documentId, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocNumberAsync(CancellationToken cancellationToken, string documentNumber, bool buffer = false) => print(SaleTransactionCorrectionReport, true, documentNumber, buffer, null, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocIdWithDataAsync(CancellationToken cancellationToken, int documentId, PrintData data) => print(SaleTransactionCorrectionReport, true, documentId, data, cancellationToken);
        public Task<PDF> GeneratePDFSaleDocumentTransactionCorrectionByDocNumberWithDataAsync(CancellationToken cancellationToken, string documentNumber, PrintData data, bool buffer = false) => print(SaleTransactionCorrectionReport, true, documentNumber, buffer, data, cancellationToken);

        /// <summary>
        /// Resolves the number to an id and delegates to the id overload, which checks existence
        /// again by id. A missing number throws with the number, and a missing id throws with the
        /// id.
        /// </summary>
        private Task<PDF> print(string report, bool correction, string documentNumber, bool buffer, PrintData data, CancellationToken cancellationToken)
        {
            var id = saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (id <= 0)
                throw new SaleDocumentNotFoundException(documentNumber);
            return print(report, correction, id, data, cancellationToken);
        }

        private async Task<PDF> print(string report, bool correction, int documentId, PrintData data, CancellationToken cancellationToken)
        {
            // Cancellation is checked once, here, before the database lookups.
            cancellationToken.ThrowIfCancellationRequested();
            if (saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) <= 0)
                throw new SaleDocumentNotFoundException(documentId);
            checkCharacter(documentId, correction);

            int reportId = 0;
            // The setting must exist, parse as an integer and be positive. For example, "15" gives
            // report 15; "abc" or a missing entry leaves reportId at 0 and the exception carries
            // 0; "-3" carries -3.
            if (!settingsProvider.TryGetString(SettingsModule, report, out string value) || !int.TryParse(value, out reportId) || reportId <= 0)
                throw new ReportDefinitionNotFoundException(reportId);

            // Exactly one document id is printed, and a new default PrintData is passed when the
            // caller supplies none.
            return await reportService.Value.GetPDF(reportId, new[] { documentId }, data ?? new PrintData());
        }

        /// <summary>Dokument (lub zaliczka) albo korekta (lub korekta zaliczki) obsługiwanego charakteru.</summary>
        private void checkCharacter(int id, bool correction)
        {
            // The correction flag picks which two enums the character must be defined in; a value
            // defined in neither throws NotSupportedDocumentCharacterException.
            var character = saleDocumentDataAdapter.Value.GetSaleDocumentCharacter(id);
            bool supported = correction
                ? Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), character) || Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), character)
                : Enum.IsDefined(typeof(enumSupportedDocumentCharacters), character) || Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), character);
            if (!supported)
                throw new NotSupportedDocumentCharacterException(character);
        }

        #endregion
    }
}
