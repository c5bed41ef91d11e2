/*
 * Builds a PDF of a sales document or sales correction and returns it as Base64 content along with
 * a Base64 SHA-1 hash of the PDF bytes. Both public GetPDF overloads first confirm that the
 * document exists, then pass its id to the private getPDF, which does the work. getPDF reads the
 * document character and checks any dimension codes from the settings against two classification
 * validators, gathering errors in the inherited ModelState. It then loads the report data through
 * the lazy adapters, maps it into a document or correction view model, and renders that model with
 * a report resolved from the Unity container.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;

using AutoMapper;

using DevExpress.XtraPrinting;

using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Core.Exceptions;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Exceptions;
using PrilaDex.WebAPI.Module.Common.Interfaces;
using PrilaDex.WebAPI.Module.Sales.DataAdapters;
using PrilaDex.WebAPI.Module.Sales.Exceptions;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Models.Reports;
using PrilaDex.WebAPI.Module.Sales.Reports;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;

using Lorvomex.WebApi.Domain;

using Unity;
using Unity.Resolution;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    /// <summary>
    /// Inherits ModelState from ValidationService; getPDF passes it by reference to the validators
    /// and throws once if they recorded any errors.
    /// </summary>
    public class SalesReportService : ValidationService, ISalesReportService
    {
        private readonly IUnityContainer unityContainer;
        /// <summary>
        /// Each adapter is created on the first access to Value, so the correction adapter is built
        /// only when a correction is printed.
        /// </summary>
        private readonly Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter;
        private readonly Lazy<SaleCorrectionDataAdapter> saleCorrectionDataAdapter;
        private readonly Lazy<SaleReportDataAdapter> saleReportDataAdapter;
        private readonly IDocumentMapper documentMapper;
        private readonly ICorrectionMapper correctionMapper;
        /// <summary>
        /// The named registrations choose which classification applies: "Sales" checks
        /// document-level dimension codes and "SalesPositions" checks position-level ones.
        /// </summary>
        private readonly IClassificationValidator documentClassificationValidator;
        private readonly IClassificationValidator positionClassificationValidator;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="unityContainer"></param>
        /// <param name="saleDocumentDataAdapter"></param>
        /// <param name="saleReportDataAdapter"></param>
        /// <param name="documentMapper"></param>
        public SalesReportService(
            IUnityContainer unityContainer,
            Lazy<SaleDocumentDataAdapter> saleDocumentDataAdapter,
            Lazy<SaleCorrectionDataAdapter> saleCorrectionDataAdapter,
            Lazy<SaleReportDataAdapter> saleReportDataAdapter,
            IDocumentMapper documentMapper,
            ICorrectionMapper correctionMapper,
            [Dependency("Sales")] IClassificationValidator documentClassificationValidator,
            [Dependency("SalesPositions")] IClassificationValidator positionClassificationValidator)
        {
            this.unityContainer = unityContainer;
            this.saleDocumentDataAdapter = saleDocumentDataAdapter;
            this.saleCorrectionDataAdapter = saleCorrectionDataAdapter;
            this.saleReportDataAdapter = saleReportDataAdapter;
            this.documentMapper = documentMapper;
            this.documentClassificationValidator = documentClassificationValidator;
            this.positionClassificationValidator = positionClassificationValidator;
            this.correctionMapper = correctionMapper;
        }

        /// <summary>
        /// Any existence result above zero counts as found; the caller's documentId, not that
        /// result, is then passed on to getPDF.
        /// </summary>
        public PDF GetPDF(int documentId, bool printNote, PDFSettings settings = null)
        {
            if (this.saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentId) > 0)
                return this.getPDF(documentId, printNote, settings);

            throw new SaleDocumentNotFoundException(documentId);
        }

        public PDF GetPDF(string documentNumber, bool buffer, bool printNote, PDFSettings settings = null)
        {
            // This overload uses the positive existence result itself as the document id, so
            // lookup by number and buffer flag resolves to the same id-based path.
            var documentOid = this.saleDocumentDataAdapter.Value.IsSaleDocumentExist(documentNumber, buffer);
            if (documentOid > 0)
                return this.getPDF(documentOid, printNote, settings);

            throw new SaleDocumentNotFoundException(documentNumber);
        }

        /// <summary>
        /// The dimension flags record whether any settings asked for dimension data, so the extra
        /// dimension queries run only when needed.
        /// </summary>
        private PDF getPDF(int documentId, bool printNote, PDFSettings settings)
        {
            bool validateSubjectDimension = false;
            bool validatePositionDimension = false;

            // Null settings are replaced with defaults because every later step reads settings
            // properties without checking for null.
            if (settings == null)
            {
                settings = PDFSettings.Default();
            }

            XtraReportBaseSale report = null;
            string fileName = string.Empty;

            int documentCharacter = this.saleDocumentDataAdapter.Value.GetSaleDocumentCharacter(documentId);
            // Only characters defined in one of these four enums are printed; any other value
            // skips all validation and loading and reaches the exception at the end.
            if (Enum.IsDefined(typeof(enumSupportedDocumentCharacters), documentCharacter)
                || Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), documentCharacter)
                || Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), documentCharacter)
                || Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), documentCharacter))
            {
                // Each dimension setting is validated only when present, and errors pile up in
                // ModelState without stopping. The subject settings use the document validator and
                // set the subject flag; only PositionDescriptionDimensionCode uses the position
                // validator.
                if (settings.IncludedDimensions != null && settings.IncludedDimensions.Count > 0)
                {
                    this.documentClassificationValidator.Validate(ref this.ModelState, settings.IncludedDimensions, "IncludedDimensions");
                    validateSubjectDimension = true;
                }

                if (!string.IsNullOrEmpty(settings.MainSubjectAddressDimensionCode))
                {
                    this.documentClassificationValidator.Validate(ref this.ModelState, settings.MainSubjectAddressDimensionCode, "MainSubjectAddressDimensionCode");
                    validateSubjectDimension = true;
                }
                if (!string.IsNullOrEmpty(settings.MainSubjectNameDimensionCode))
                {
                    this.documentClassificationValidator.Validate(ref this.ModelState, settings.MainSubjectNameDimensionCode, "MainSubjectNameDimensionCode");
                    validateSubjectDimension = true;

                }
                if (!string.IsNullOrEmpty(settings.ExecutiveSubjectAddressDimensionCode))
                {
                    this.documentClassificationValidator.Validate(ref this.ModelState, settings.ExecutiveSubjectAddressDimensionCode, "ExecutiveSubjectAddressDimensionCode");
                    validateSubjectDimension = true;
                }

                if (!string.IsNullOrEmpty(settings.ExecutiveSubjectNameDimensionCode))
                {
                    this.documentClassificationValidator.Validate(ref this.ModelState, settings.ExecutiveSubjectNameDimensionCode, "ExecutiveSubjectNameDimensionCode");
                    validateSubjectDimension = true;
                }

                if (!string.IsNullOrEmpty(settings.PositionDescriptionDimensionCode))
                {
                    this.positionClassificationValidator.Validate(ref this.ModelState, settings.PositionDescriptionDimensionCode, "PositionDescriptionDimensionCode");
                    validatePositionDimension = true;
                }

                // Checking once after every validation lets the exception report all invalid
                // dimension codes together, not just the first one.
                if (!this.ModelState.IsValid)
                {
                    // Wywołanie wyjątku jeżeli walidacja się nie powiodła
                    throw new ModelStateIsInvalidException(this.ModelState);
                }

                // When no subject dimension setting was given, documentDimensions stays null and
                // is passed to the mapper as null.
                List<Module.Common.Models.DimensionModel> documentDimensions = null;
                if (validateSubjectDimension)
                {
                    documentDimensions = this.saleDocumentDataAdapter.Value.GetDocumentDimensions(documentId, true);
                }

                List<Module.Common.Models.PositionDimensionModel> documentPositionsDimensions = null;
                if (validatePositionDimension)
                {
                    documentPositionsDimensions = this.saleDocumentDataAdapter.Value.GetDocumentPositionsDimensions(documentId, true);
                }

                SaleReportModel saleModel = this.saleReportDataAdapter.Value.GetObject(documentId);
                List<SaleReportPositionModel> saleReportPositionModel = this.saleReportDataAdapter.Value.GetPositionList(documentId);

                // Stays null unless the setting selects one of the two not-settled modes; each
                // mode has its own adapter query.
                List<SaleReportSettlementModel> notSettledDocuments = null;
                if (settings.NotSettledDocuments.Equals(enumPrintParameterNotSettledDocuments.NotSettledForIssueDate))
                    notSettledDocuments = this.saleReportDataAdapter.Value.GetNotSettledForIssueDate(documentId);
                else if (settings.NotSettledDocuments.Equals(enumPrintParameterNotSettledDocuments.NotSettledForPrintDate))
                    notSettledDocuments = this.saleReportDataAdapter.Value.GetNotSettledForPrintDate(documentId);

                // Ordinary and advance-payment documents go through the document mapper; the
                // else-if branch below handles both correction groups, so together they cover
                // exactly the outer condition.
                if (Enum.IsDefined(typeof(enumSupportedDocumentCharacters), documentCharacter)
                    || Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), documentCharacter))
                {
                    Reports.ViewModels.Document document;
                    if (Enum.IsDefined(typeof(enumAdvancePaymentDocumentCharacters), documentCharacter))
                    {
                        // For an advance-payment final invoice with no positions of its own, the
                        // positions are taken from its final advance-payment positions. A final
                        // invoice that already has positions keeps them.
                        bool isFinalInvoice = this.saleReportDataAdapter.Value.IsFinalInvoice(documentId);

                        if ((saleReportPositionModel == null || saleReportPositionModel.Count == 0) && isFinalInvoice)
                            saleReportPositionModel = this.saleReportDataAdapter.Value.GetFinalAdvancePaymentPositionsByDocumentOid(documentId);

                        List<SaleReportLinkedAdvanceModel> saleReportLinkedAdvanceModel = this.saleReportDataAdapter.Value
                            .GetLinkedAdvanceDocuments(documentId);

                        List<SaleReportPositionModel> saleContractAdvancePositionsModel = this.saleReportDataAdapter.Value
                            .GetContractPositionList(documentId);

                        document = this.documentMapper.Map(
                            saleModel,
                            saleReportPositionModel,
                            documentDimensions,
                            documentPositionsDimensions,
                            settings,
                            notSettledDocuments,
                            saleContractAdvancePositionsModel,
                            saleReportLinkedAdvanceModel);


                        // Set after mapping, so this value replaces anything the mapper put in
                        // IsFinalInvoice.
                        document.IsFinalInvoice = isFinalInvoice;

                    }
                    else
                    {
                        // Non-advance documents pass null for the contract positions and linked
                        // advance documents that the advance branch supplies.
                        document = this.documentMapper.Map(
                            saleModel,
                            saleReportPositionModel,
                            documentDimensions,
                            documentPositionsDimensions,
                            settings,
                            notSettledDocuments,
                            null,
                            null);
                    }

                    // The receipt number is fetched separately only when the mapped document
                    // leaves it empty.
                    if (String.IsNullOrEmpty(document.ReceiptNumber))
                    {
                        document.ReceiptNumber = this.saleReportDataAdapter.Value.GetReceiptNumber(documentId);
                    }

                    // Slashes in the document number become underscores so it can be used in a
                    // file name; for example "FV/12/A" becomes "FV_12_A".
                    fileName = document.DocumentNumber.Replace('/', '_');

                    report = this.unityContainer.Resolve<XtraReportDocument>()
                        .Initialize(document);
                }
                else if (Enum.IsDefined(typeof(enumSupportedCorrectionCharacters), documentCharacter)
                    || Enum.IsDefined(typeof(enumAdvancePaymentCorrectionCharacters), documentCharacter))
                {
                    // Loads the correction sequence for this document, which the correction mapper
                    // receives along with the same sale data the document branch uses.
                    List<SaleDocumentCorrectionModel> saleDocumentCorrection = this.saleCorrectionDataAdapter.Value.GetCorrectionSequence(documentId);
                    var correction = this.correctionMapper.Map(
                        saleModel,
                        saleReportPositionModel,
                        saleDocumentCorrection,
                        documentDimensions,
                        documentPositionsDimensions,
                        settings,
                        notSettledDocuments);

                    fileName = correction.DocumentNumber.Replace('/', '_');

                    report = this.unityContainer.Resolve<XtraReportCorrection>().Initialize(correction);
                }

                // report cannot be null here because the two branches above cover all four
                // accepted enums. The inner using disposes the report even though the method
                // returns from inside it.
                using (MemoryStream stream = new MemoryStream())
                {
                    using (report)
                    {
                        // Print options are assigned before CreateDocument so they are in place
                        // when the pages are built.
                        report.PrintNote = printNote;
                        report.PrintExecutiveContractor = settings.PrintExecutiveSubject;
                        report.OperationDateFormat = settings.OperationDateFormat;

                        report.DocumentStatus = settings.DocumentStatus;
                        report.DocumentStatusText = settings.DocumentStatusText;
                        report.NotSettledDocuments = settings.NotSettledDocuments;
                        report.PrintLeftToPay = settings.PrintLeftToPay;
                        report.PrintReceiptNumber = settings.PrintReceiptNumber;
                        report.PrintDiscountColumns = settings.PrintDiscountColumns;

                        // Date and time parts are not zero-padded, so month 1 day 12 and month 11
                        // day 2 both produce "112" in the name.
                        report.Name = $"SaleDocument_{fileName}_{DateTime.Now.Year}{DateTime.Now.Month}{DateTime.Now.Day}" +
                            $"_{DateTime.Now.Hour}{DateTime.Now.Minute}.pdf";

                        report.CreateDocument();
                        // The PDF is written into the memory stream; ToArray below copies the
                        // whole buffer no matter where the stream position is.
                        report.ExportToPdf(stream);

                        byte[] fileBytes = stream.ToArray();

                        var document = Convert.ToBase64String(fileBytes);

                        string hashSHA1 = string.Empty;
                        using (SHA1Managed sha1 = new SHA1Managed())
                        {
                            // The hash is computed over the raw PDF bytes, not over the Base64
                            // text, and is itself encoded as Base64.
                            hashSHA1 = Convert.ToBase64String(sha1.ComputeHash(fileBytes));
                        }

                        return new PDF
                        {
                            Hash_SHA1 = hashSHA1,
                            ContentFile_Base64 = document,
                            CreateDate = DateTime.Now
                        };
                    }
                }
            }

            // Reached only when the document character matched none of the four supported enums.
            throw new NotSupportedDocumentCharacterException(documentCharacter);
        }
    }
}
