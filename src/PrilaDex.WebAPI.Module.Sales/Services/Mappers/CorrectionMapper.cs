/*
 * Builds the printable view model for a sale correction document from a report model and its
 * related collections. Header fields are copied, and the money totals are rounded to two decimals.
 * Seller, buyer and recipient parties are assembled; the buyer's and recipient's name and address
 * can come from dimension values named in the PDF settings. Position lists for each correction
 * stage come from the position mapper, and VAT summaries are then built from the before and after
 * lists. Earlier documents in the correction chain are joined into one text line, and dimensions
 * and settlements are handed to their own mappers.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Reports;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Its only state is the injected mappers, which are assigned once in the constructor and only
    /// read afterwards.
    /// </summary>
    public class CorrectionMapper : ICorrectionMapper
    {
        private readonly ICorrectionPositionMapper correctionPositionMapper;
        private readonly ICorrectionVatMapper correctionVatMapper;
        private readonly IDocumentDimensionMapper documentDimensionMapper;
        private readonly IDocumentSettlementMapper documentSettlementMapper;
        private readonly IDocumentSettlementSummaryMapper documentSettlementSummaryMapper;

        public CorrectionMapper(
            ICorrectionPositionMapper correctionPositionMapper,
            ICorrectionVatMapper correctionVatMapper,
            IDocumentDimensionMapper documentDimensionMapper,
            IDocumentSettlementMapper documentSettlementMapper,
            IDocumentSettlementSummaryMapper documentSettlementSummaryMapper)
        {
            this.correctionPositionMapper = correctionPositionMapper;
            this.correctionVatMapper = correctionVatMapper;
            this.documentDimensionMapper = documentDimensionMapper;
            this.documentSettlementMapper = documentSettlementMapper;
            this.documentSettlementSummaryMapper = documentSettlementSummaryMapper;
        }

        /// <summary>
        /// Returns null only when model is null. Settings must not be null, because its properties
        /// are read without a check. A null positionModels leaves the position lists unassigned,
        /// but the VAT summaries are still built from them.
        /// </summary>
        public Reports.ViewModels.Correction Map(SaleReportModel model, IEnumerable<SaleReportPositionModel> positionModels, IEnumerable<SaleDocumentCorrectionModel> correctionSequence, IEnumerable<DimensionModel> dimensions, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings, IEnumerable<SaleReportSettlementModel> settlements)
        {
            if (model == null)
            {
                return null;
            }

            var correction = new Reports.ViewModels.Correction();

            correction.Id = model.Oid;
            correction.DocumentNumber = model.DocumentNumber;
            correction.DocumentTypeName = model.DocumentTypeName;
            correction.Buffer = model.Buffer;
            correction.Type = model.Type;
            correction.IsSettled = model.IsSettled;
            correction.IssueDate = model.IssueDate;
            correction.SaleDate = model.SaleDate;
            correction.MaturityDate = model.MaturityDate;
            correction.IssueCity = model.IssueCity;
            correction.BankName = model.BankName;
            correction.AccountNumber = model.AccountNumber;
            correction.PaymentFormName = model.PaymentFormName;
            // The integer is cast to the enum directly, with no range check.
            correction.PaymentRegistryType = (enumPaymentRegistryType)model.PaymentRegistryType;
            // AwayFromZero makes an exact midpoint round outward. For example, 0.125 becomes 0.13,
            // where the default to-even rounding would give 0.12.
            correction.NetValuePLN = Math.Round(model.NetValuePLN, 2, MidpointRounding.AwayFromZero);
            correction.NetValue = Math.Round(model.NetValue, 2, MidpointRounding.AwayFromZero);
            correction.VatValuePLN = Math.Round(model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            // The document-currency VAT is derived as gross minus net rather than copied from the
            // model. For example, gross 123.00 and net 100.00 give 23.00.
            correction.VatValue = Math.Round(model.GrossValue - model.NetValue, 2, MidpointRounding.AwayFromZero);
            // The PLN gross is likewise derived from the PLN net plus the PLN VAT, so the three
            // PLN totals stay consistent with each other.
            correction.GrossValuePLN = Math.Round(model.NetValuePLN + model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            correction.GrossValue = Math.Round(model.GrossValue, 2, MidpointRounding.AwayFromZero);
            correction.Currency = model.Currency;
            // The model's value is shifted up by one before the cast, so a model value of 0 maps
            // to the enum member whose underlying value is 1. The position mappers below read this
            // converted value.
            correction.PriceKind = (enumPriceKind)(model.PriceKind + 1);
            correction.ReceivedBy = model.ReceivedBy;
            correction.Description = model.Description;
            correction.Note = model.Note;
            correction.PaidValue = model.PaidValue;
            correction.LeftToPayValue = model.LeftToPayValue;

            correction.Seller = new DocumentSeller();
            correction.Seller.Name = model.SellerName;
            // When IsSmeProcedure is true, the seller's NIP comes from the alternate SellerNIPEX
            // field instead.
            correction.Seller.NIP = model.IsSmeProcedure ? model.SellerNIPEX : model.SellerNIP;
            correction.Seller.BDO = model.SellerBDO;
            correction.Seller.City = model.SellerCity;
            correction.Seller.PostCode = model.SellerPostCode;
            correction.Seller.Street = model.SellerStreet;
            correction.Seller.HouseNo = model.SellerHouseNo;
            correction.Seller.ApartmentNo = model.SellerApartmentNo;
            correction.Seller.Phone = model.SellerPhone;
            correction.Seller.Fax = model.SellerFax;
            correction.Seller.Email = model.SellerEmail;

            // The address reads "PostCode City, Street HouseNo", with "/ApartmentNo" appended only
            // when an apartment number is present. Null parts are formatted as empty text.
            if (!string.IsNullOrEmpty(correction.Seller.ApartmentNo))
            {
                correction.Seller.FullAddress = string.Format("{0} {1}, {2} {3}/{4}", correction.Seller.PostCode, correction.Seller.City, correction.Seller.Street, correction.Seller.HouseNo, correction.Seller.ApartmentNo);
            }
            else
            {
                correction.Seller.FullAddress = string.Format("{0} {1}, {2} {3}", correction.Seller.PostCode, correction.Seller.City, correction.Seller.Street, correction.Seller.HouseNo);
            }

            correction.Buyer = new DocumentBuyer();
            correction.Buyer.Id = model.BuyerOid;
            correction.Buyer.Code = model.BuyerCode;

            // A non-empty dimension code from settings lets a dimension value override the buyer
            // name. If the lookup yields null or empty, the next check falls back to the model's
            // buyer name.
            if (!string.IsNullOrEmpty(settings.MainSubjectNameDimensionCode) && dimensions != null)
                correction.Buyer.Name = dimensions?.GetDimensionValue(settings.MainSubjectNameDimensionCode);
            if (string.IsNullOrEmpty(correction.Buyer.Name))
                correction.Buyer.Name = model.BuyerName;

            correction.Buyer.NIP = model.BuyerNIP;
            correction.Buyer.City = model.BuyerCity;
            correction.Buyer.PostCode = model.BuyerPostCode;
            correction.Buyer.Street = model.BuyerStreet;
            correction.Buyer.HouseNo = model.BuyerHouseNo;
            correction.Buyer.ApartmentNo = model.BuyerApartmentNo;

            // A dimension value can replace the whole buyer address. The address is composed from
            // the parts only when this leaves it empty.
            if (!string.IsNullOrEmpty(settings.MainSubjectAddressDimensionCode) && dimensions != null)
                correction.Buyer.FullAddress = dimensions?.GetDimensionValue(settings.MainSubjectAddressDimensionCode);

            if (string.IsNullOrEmpty(correction.Buyer.FullAddress))
            {
                if (!string.IsNullOrEmpty(correction.Buyer.ApartmentNo))
                {
                    correction.Buyer.FullAddress = string.Format("{0} {1}, {2} {3}/{4}", correction.Buyer.PostCode, correction.Buyer.City, correction.Buyer.Street, correction.Buyer.HouseNo, correction.Buyer.ApartmentNo);
                }
                else
                {
                    correction.Buyer.FullAddress = string.Format("{0} {1}, {2} {3}", correction.Buyer.PostCode, correction.Buyer.City, correction.Buyer.Street, correction.Buyer.HouseNo);
                }
            }

            correction.Buyer.CountryCode = model.BuyerCountryCode;
            correction.Buyer.Phone = model.BuyerPhone;
            correction.Buyer.Fax = model.BuyerFax;
            correction.Buyer.Email = model.BuyerEmail;

            correction.Recipient = new DocumentRecipient();
            correction.Recipient.Id = model.RecipientOid;
            correction.Recipient.Code = model.RecipientCode;

            if (!string.IsNullOrEmpty(settings.ExecutiveSubjectNameDimensionCode) && dimensions != null)
                correction.Recipient.Name = dimensions?.GetDimensionValue(settings.ExecutiveSubjectNameDimensionCode);
            if (string.IsNullOrEmpty(correction.Recipient.Name))
                correction.Recipient.Name = model.RecipientName;

            correction.Recipient.NIP = model.RecipientNIP;
            correction.Recipient.City = model.RecipientCity;
            correction.Recipient.PostCode = model.RecipientPostCode;
            correction.Recipient.Street = model.RecipientStreet;
            correction.Recipient.HouseNo = model.RecipientHouseNo;
            correction.Recipient.ApartmentNo = model.RecipientApartmentNo;
            correction.Recipient.CountryCode = model.RecipientCountryCode;

            // Unlike the buyer branches, there is no null check on dimensions here. A null
            // collection makes the conditional call produce null, so the composed address is used
            // instead.
            if (!string.IsNullOrEmpty(settings.ExecutiveSubjectAddressDimensionCode))
                correction.Recipient.FullAddress = dimensions?.GetDimensionValue(settings.ExecutiveSubjectAddressDimensionCode);
            if (string.IsNullOrEmpty(correction.Recipient.FullAddress))
            {
                if (!string.IsNullOrEmpty(correction.Recipient.ApartmentNo))
                {
                    correction.Recipient.FullAddress = string.Format("{0} {1}, {2} {3}/{4}", correction.Recipient.PostCode, correction.Recipient.City, correction.Recipient.Street, correction.Recipient.HouseNo, correction.Recipient.ApartmentNo);
                }
                else
                {
                    correction.Recipient.FullAddress = string.Format("{0} {1}, {2} {3}", correction.Recipient.PostCode, correction.Recipient.City, correction.Recipient.Street, correction.Recipient.HouseNo);
                }
            }

            // These calls must come after PriceKind is set, since four of them take
            // correction.PriceKind. The quantity, price, VAT and currency-rate stages also receive
            // the model's currency rate.
            if (positionModels != null)
            {
                correction.PositionsBefore = correctionPositionMapper.MapBefore(positionModels, positionDimensions, settings);
                correction.PositionsCurrencyRate = correctionPositionMapper.MapCurrency(positionModels, correction.PriceKind, model.CurrencyRate, positionDimensions, settings);
                correction.PositionsVAT = correctionPositionMapper.MapVat(positionModels, correction.PriceKind, model.CurrencyRate, positionDimensions, settings);
                correction.PositionsQuantity = correctionPositionMapper.MapQuantity(positionModels, correction.PriceKind, model.CurrencyRate, positionDimensions, settings);
                correction.PositionsPrice = correctionPositionMapper.MapPrice(positionModels, correction.PriceKind, model.CurrencyRate, positionDimensions, settings);
                correction.PositionsAfter = correctionPositionMapper.MapAfter(positionModels, positionDimensions, settings);
            }

            // These summaries read PositionsBefore and PositionsAfter, so they must run after the
            // position block above.
            correction.SummaryBefore = correctionVatMapper.MapVat(correction.PositionsBefore, correction.PriceKind, model.CurrencyRate);
            // The correction summary is computed from both the before and the after lists, not
            // from a separate correction position list.
            correction.SummaryCorrection = correctionVatMapper.MapVat(correction.PositionsBefore, correction.PositionsAfter, correction.PriceKind, model.CurrencyRate);
            correction.SummaryAfter = correctionVatMapper.MapVat(correction.PositionsAfter, correction.PriceKind, model.CurrencyRate);

            // Starting from empty text lets the loop append to it, and leaves an empty string when
            // there is no correction sequence.
            correction.PreviousDocuments = string.Empty;

            if (correctionSequence != null)
            {
                // The sequence must contain an entry whose Oid equals this document's Id.
                // Otherwise currentDocument is null and reading its No throws.
                var currentDocument = correctionSequence.Where(x => x.Oid == correction.Id).FirstOrDefault();
                var currentDocumentNo = currentDocument.No;

                // Only entries with a smaller No are listed, in ascending order. The current
                // document and any later ones are excluded.
                var previousDocuments = correctionSequence.Where(x => x.No < currentDocumentNo).OrderBy(x => x.No);

                foreach (var previousDocument in previousDocuments)
                {
                    if (previousDocument.IssueDate.HasValue)
                    {
                        // Each earlier document adds "Number, yyyy-MM-dd; ", or just "Number; "
                        // when it has no issue date.
                        correction.PreviousDocuments += string.Format("{0}, {1}; ", previousDocument.DocumentNumber, previousDocument.IssueDate.Value.ToString("yyyy-MM-dd"));
                    }
                    else
                    {
                        correction.PreviousDocuments += string.Format("{0}; ", previousDocument.DocumentNumber);
                    }
                }

                // Trimming removes the last "; " separator, so two entries give "A; B". It trims
                // every trailing ';' or space character, including any that end a document number.
                correction.PreviousDocuments = correction.PreviousDocuments.TrimEnd(';', ' ');
            }

            // The document-level dimensions are passed along with settings.IncludedDimensions,
            // which the dimension mapper receives to decide what appears.
            correction.Dimensions = documentDimensionMapper.Map(dimensions, settings.IncludedDimensions);
            // The same settlements collection feeds both the settlement list and its summary on
            // the next line.
            correction.Settlements = documentSettlementMapper.Map(settlements);
            correction.SummarySettlement = documentSettlementSummaryMapper.Map(settlements);

            return correction;
        }
    }
}
