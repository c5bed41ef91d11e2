/*
 * Builds the printable sales document view model from a sale report record and its related data.
 * Header fields and money totals are copied and rounded to two places. Seller, buyer and recipient
 * blocks get names and addresses, which configured dimensions may override for buyer and
 * recipient. Positions, dimensions, settlements and settlement totals are handed to the injected
 * sub-mappers. VAT summary rows are then computed from the positions already mapped, so positions
 * must be mapped before summaries. Linked advance documents, when present, are appended in
 * ascending number order.
 */
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Module.Common.Extensions;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Common.Models;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Module.Sales.Models.Reports;
using PrilaDex.WebAPI.Module.Sales.Reports.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    /// <summary>
    /// Holds no state apart from the four injected mappers, which are only read during Map.
    /// </summary>
    public class DocumentMapper : IDocumentMapper
    {
        #region Fields
        /// <summary>
        /// The position mapper is used for both ordinary and contract positions, with the same PDF
        /// settings.
        /// </summary>
        private readonly IDocumentPositionMapper documentPositionMapper;
        private readonly IDocumentDimensionMapper documentDimensionMapper;
        /// <summary>
        /// The two settlement mappers receive the same settlement sequence: one yields a row per
        /// settlement, the other totals per currency.
        /// </summary>
        private readonly IDocumentSettlementMapper documentSettlementMapper;
        private readonly IDocumentSettlementSummaryMapper documentSettlementSummaryMapper;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the collaborators without null checks. A null mapper fails only when Map reaches
        /// the step that uses it; the position mapper, for example, is called only when a position
        /// is present.
        /// </summary>
        public DocumentMapper(IDocumentPositionMapper documentPositionMapper, IDocumentDimensionMapper documentDimensionMapper, IDocumentSettlementMapper documentSettlementMapper,
            IDocumentSettlementSummaryMapper documentSettlementSummaryMapper)
        {
            this.documentPositionMapper = documentPositionMapper;
            this.documentDimensionMapper = documentDimensionMapper;
            this.documentSettlementMapper = documentSettlementMapper;
            this.documentSettlementSummaryMapper = documentSettlementSummaryMapper;
        }
        #endregion

        /// <summary>
        /// Returns null for a null model. Settings has no null guard and is read in the buyer
        /// section, so a null settings throws there. Null positions, contract positions or linked
        /// advances are skipped. Null dimensions make every name and address lookup fall back to
        /// the model fields. Null settlements leave both settlement properties null.
        /// </summary>
        public Document Map(SaleReportModel model, IEnumerable<SaleReportPositionModel> positionModels, IEnumerable<DimensionModel> dimensions, IEnumerable<PositionDimensionModel> positionDimensions, PDFSettings settings,
            IEnumerable<SaleReportSettlementModel> settlements, IEnumerable<SaleReportPositionModel> contractPositionModels = null, IEnumerable<SaleReportLinkedAdvanceModel> linkedAdvanceDocuments = null)
        {
            if (model == null)
            {
                return null;
            }

            Document viewModel = new Document();
            viewModel.Id = model.Oid;
            viewModel.DocumentNumber = model.DocumentNumber;
            viewModel.DocumentTypeName = model.DocumentTypeName;
            viewModel.Buffer = model.Buffer;
            viewModel.IsSettled = model.IsSettled;
            viewModel.Type = model.Type;
            viewModel.IssueDate = model.IssueDate;
            viewModel.SaleDate = model.SaleDate;
            viewModel.MaturityDate = model.MaturityDate;
            viewModel.IssueCity = model.IssueCity;
            viewModel.BankName = model.BankName;
            viewModel.AccountNumber = model.AccountNumber;
            viewModel.PaymentFormName = model.PaymentFormName;
            viewModel.PaymentRegistryType = (enumPaymentRegistryType)model.PaymentRegistryType;
            // All money totals use away-from-zero rounding to two places, so a midpoint such as
            // 0.125 becomes 0.13 rather than the to-even default of 0.12.
            viewModel.NetValuePLN = Math.Round(model.NetValuePLN, 2, MidpointRounding.AwayFromZero);
            viewModel.NetValue = Math.Round(model.NetValue, 2, MidpointRounding.AwayFromZero);
            viewModel.VatValuePLN = Math.Round(model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            // Document-currency VAT is derived as gross minus net instead of being read from the
            // model, so net plus VAT equals gross before rounding; gross 123.456 and net 100.004
            // give 23.452, rounded to 23.45.
            viewModel.VatValue = Math.Round(model.GrossValue - model.NetValue, 2, MidpointRounding.AwayFromZero);
            // PLN gross is rebuilt from the unrounded PLN net and VAT and rounded once. Net
            // 100.004 plus VAT 23.004 gives 123.008 and prints 123.01, while the separately
            // rounded parts show 100.00 and 23.00.
            viewModel.GrossValuePLN = Math.Round(model.NetValuePLN + model.VatValuePLN, 2, MidpointRounding.AwayFromZero);
            viewModel.GrossValue = Math.Round(model.GrossValue, 2, MidpointRounding.AwayFromZero);
            viewModel.Currency = model.Currency;
            // The stored value is shifted up by one before the cast, so a stored 0 becomes enum
            // value 1; SaleCorrectionMapper below casts without this shift.
            viewModel.PriceKind = (enumPriceKind)(model.PriceKind + 1);// Documents use the old mapping of PriceKind
            viewModel.ReceivedBy = model.ReceivedBy;
            viewModel.Description = model.Description;
            viewModel.Note = model.Note;
            viewModel.LeftToPayValue = model.LeftToPayValue;
            viewModel.PaidValue = model.PaidValue;
            viewModel.ReceiptNumber = model.ReceiptNumber;
            viewModel.IsSmeProcedure = model.IsSmeProcedure;

            #region Seller
            viewModel.Seller = new DocumentSeller();
            viewModel.Seller.Name = model.SellerName;
            // Under the SME procedure the seller tax number comes from SellerNIPEX instead of
            // SellerNIP. The flag is read from the view model, so this line must stay after
            // IsSmeProcedure is assigned.
            viewModel.Seller.NIP = viewModel.IsSmeProcedure ? model.SellerNIPEX : model.SellerNIP;
            viewModel.Seller.BDO = model.SellerBDO;
            viewModel.Seller.City = model.SellerCity;
            viewModel.Seller.PostCode = model.SellerPostCode;
            viewModel.Seller.Street = model.SellerStreet;
            viewModel.Seller.HouseNo = model.SellerHouseNo;
            viewModel.Seller.ApartmentNo = model.SellerApartmentNo;
            viewModel.Seller.Phone = model.SellerPhone;
            viewModel.Seller.Fax = model.SellerFax;
            viewModel.Seller.Email = model.SellerEmail;

            // The address reads "PostCode City, Street HouseNo", with "/ApartmentNo" appended only
            // when an apartment number exists: house 5 with apartment 2 gives "5/2", and no
            // apartment gives "5". Null parts format as empty text.
            if (!string.IsNullOrEmpty(viewModel.Seller.ApartmentNo))
            {
                viewModel.Seller.FullAddress = string.Format("{0} {1}, {2} {3}/{4}",
                    viewModel.Seller.PostCode, viewModel.Seller.City,
                    viewModel.Seller.Street,
                    viewModel.Seller.HouseNo, viewModel.Seller.ApartmentNo);
            }
            else
            {
                viewModel.Seller.FullAddress = string.Format("{0} {1}, {2} {3}",
                    viewModel.Seller.PostCode, viewModel.Seller.City,
                    viewModel.Seller.Street,
                    viewModel.Seller.HouseNo);
            }
            #endregion

            #region Buyer
            viewModel.Buyer = new DocumentBuyer();
            viewModel.Buyer.Id = model.BuyerOid;
            viewModel.Buyer.Code = model.BuyerCode;

            // With a buyer-name dimension code configured, the name comes from the document
            // dimensions. The check below falls back to BuyerName if the code is unset, dimensions
            // are null or the lookup yields empty text.
            if (!string.IsNullOrEmpty(settings.MainSubjectNameDimensionCode) && dimensions != null)
            {
                viewModel.Buyer.Name = dimensions?.GetDimensionValue(settings.MainSubjectNameDimensionCode);
            }

            if (string.IsNullOrEmpty(viewModel.Buyer.Name))
            {
                viewModel.Buyer.Name = model.BuyerName;
            }

            viewModel.Buyer.NIP = model.BuyerNIP;
            viewModel.Buyer.City = model.BuyerCity;
            viewModel.Buyer.PostCode = model.BuyerPostCode;
            viewModel.Buyer.Street = model.BuyerStreet;
            viewModel.Buyer.HouseNo = model.BuyerHouseNo;
            viewModel.Buyer.ApartmentNo = model.BuyerApartmentNo;

            //Address
            if (!string.IsNullOrEmpty(settings.MainSubjectAddressDimensionCode) && dimensions != null)
            {
                viewModel.Buyer.FullAddress = dimensions?.GetDimensionValue(settings.MainSubjectAddressDimensionCode);
            }

            // The buyer address is formatted from the model fields only when no dimension supplied
            // one; it uses the same layout as the seller address.
            if (string.IsNullOrEmpty(viewModel.Buyer.FullAddress))
            {
                if (!string.IsNullOrEmpty(viewModel.Buyer.ApartmentNo))
                {
                    viewModel.Buyer.FullAddress = string.Format("{0} {1}, {2} {3}/{4}",
                        viewModel.Buyer.PostCode, viewModel.Buyer.City,
                        viewModel.Buyer.Street,
                        viewModel.Buyer.HouseNo, viewModel.Buyer.ApartmentNo);
                }
                else
                {
                    viewModel.Buyer.FullAddress = string.Format("{0} {1}, {2} {3}",
                        viewModel.Buyer.PostCode, viewModel.Buyer.City,
                        viewModel.Buyer.Street,
                        viewModel.Buyer.HouseNo);
                }
            }

            viewModel.Buyer.CountryCode = model.BuyerCountryCode;
            viewModel.Buyer.Phone = model.BuyerPhone;
            viewModel.Buyer.Fax = model.BuyerFax;
            viewModel.Buyer.Email = model.BuyerEmail;
            #endregion

            #region Recipient
            viewModel.Recipient = new DocumentRecipient();
            viewModel.Recipient.Id = model.RecipientOid;
            viewModel.Recipient.Code = model.RecipientCode;

            //Find name
            if (!string.IsNullOrEmpty(settings.ExecutiveSubjectNameDimensionCode) && dimensions != null)
            {
                // The recipient name follows the same dimension-first, model-fallback rule as the
                // buyer, using the executive subject name code.
                viewModel.Recipient.Name = dimensions?.GetDimensionValue(settings.ExecutiveSubjectNameDimensionCode);
            }

            if (string.IsNullOrEmpty(viewModel.Recipient.Name))
            {
                viewModel.Recipient.Name = model.RecipientName;
            }

            viewModel.Recipient.NIP = model.RecipientNIP;
            viewModel.Recipient.City = model.RecipientCity;
            viewModel.Recipient.PostCode = model.RecipientPostCode;
            viewModel.Recipient.Street = model.RecipientStreet;
            viewModel.Recipient.HouseNo = model.RecipientHouseNo;
            viewModel.Recipient.ApartmentNo = model.RecipientApartmentNo;
            viewModel.Recipient.CountryCode = model.RecipientCountryCode;

            //Address
            if (!string.IsNullOrEmpty(settings.ExecutiveSubjectAddressDimensionCode))
            {
                // This lookup has no separate null test on dimensions. The null-conditional call
                // then yields null, and the fallback below formats the address from the model
                // fields.
                viewModel.Recipient.FullAddress = dimensions?.GetDimensionValue(settings.ExecutiveSubjectAddressDimensionCode);
            }

            if (string.IsNullOrEmpty(viewModel.Recipient.FullAddress))
            {
                if (!string.IsNullOrEmpty(viewModel.Recipient.ApartmentNo))
                {
                    viewModel.Recipient.FullAddress = string.Format("{0} {1}, {2} {3}/{4}",
                        viewModel.Recipient.PostCode, viewModel.Recipient.City,
                        viewModel.Recipient.Street,
                        viewModel.Recipient.HouseNo, viewModel.Recipient.ApartmentNo);
                }
                else
                {
                    viewModel.Recipient.FullAddress = string.Format("{0} {1}, {2} {3}",
                        viewModel.Recipient.PostCode, viewModel.Recipient.City,
                        viewModel.Recipient.Street,
                        viewModel.Recipient.HouseNo);
                }
            }
            #endregion

            #region Positions
            if (positionModels != null)
            {
                foreach (var positionModel in positionModels)
                {
                    // Each position receives only the position dimensions whose PositionOid
                    // matches its own Oid, or null when no position dimensions were given. Results
                    // are appended in input order.
                    viewModel.Positions.Add(documentPositionMapper.Map(positionModel, positionDimensions?.Where(x => x.PositionOid == positionModel.Oid), settings));
                }
            }
            #endregion

            #region Contract positions
            if (contractPositionModels != null)
            {
                foreach (var positionModel in contractPositionModels)
                {
                    // Contract positions go through the same position mapper and dimension filter
                    // into a separate list, and they take no part in the VAT summaries below.
                    viewModel.ContractPositions.Add(documentPositionMapper.Map(positionModel, positionDimensions?.Where(x => x.PositionOid == positionModel.Oid), settings));
                }
            }
            #endregion

            // All document dimensions are passed with the IncludedDimensions setting, and the
            // dimension mapper produces the document's dimension list from them.
            viewModel.Dimensions = documentDimensionMapper.Map(dimensions, settings.IncludedDimensions);

            #region Settlements
            viewModel.Settlements = documentSettlementMapper.Map(settlements);
            // Both settlement mappers return null for null settlements, so both properties are
            // then null rather than empty.
            viewModel.SummarySettlement = documentSettlementSummaryMapper.Map(settlements);
            #endregion

            #region Summaries
            // Summary rows group the mapped positions by VAT rate, in order of each rate's first
            // appearance, and sum their already rounded values before rounding again. Rates A, B,
            // A yield two rows, with row A covering positions one and three. Only the first row
            // carries the label text, later rows get an empty string, and line serves only that
            // choice. The VAT column sums the positions' PLN VAT values.
            int line = 1;
            foreach (var group in viewModel.Positions.GroupBy(x => x.VatRate)) 
            {
                viewModel.Summary.Add(new DocumentSummary()
                {
                    Text = line == 1 ? "W tym" : "",
                    VatRate = group.Key,
                    GrossValue = Math.Round(group.Sum(x => x.GrossValue), 2, MidpointRounding.AwayFromZero),
                    NetValue = Math.Round(group.Sum(x => x.NetValue), 2, MidpointRounding.AwayFromZero),
                    VatValue = Math.Round(group.Sum(x => x.VatValuePLN), 2, MidpointRounding.AwayFromZero)
                });

                line++;
            }
            #endregion

            #region Linked Advance
            // LinkedAdvances is assigned only when at least one linked advance exists; otherwise
            // it is left as the new Document holds it. Entries are sorted ascending by No, and
            // ties keep their input order because OrderBy is stable.
            if (linkedAdvanceDocuments != null && linkedAdvanceDocuments.Count() > 0)
            {
                viewModel.LinkedAdvances = new List<DocumentAdvance>();
                foreach(var linkedAdvance in linkedAdvanceDocuments.OrderBy(x => x.No))
                {
                    viewModel.LinkedAdvances.Add(new DocumentAdvance()
                    {
                         No = linkedAdvance.No,
                         Code = linkedAdvance.Code,
                         Date = linkedAdvance.Date,
                         Value = linkedAdvance.Value
                    });
                }
            }
            #endregion

            return viewModel;
        }
    }
}
