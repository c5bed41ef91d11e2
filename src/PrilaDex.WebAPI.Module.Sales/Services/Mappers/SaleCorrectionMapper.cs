/*
 * Copies a sale correction record into its API view model field by field, converting numeric codes
 * to enums and the buffer and settled numeric flags to booleans. Buyer, recipient and third-party
 * details are written into the address objects the view model already holds. JPK_V7 attributes are
 * converted by the injected attribute mapper. The invoice kind is derived last from the KSeF
 * status and the eInvoice flag.
 */
using PrilaDex.WebAPI.Core.Helpers;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Models;
using PrilaDex.WebAPI.Interface.Sales.ViewModels;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Module.Sales.Services.Mappers
{
    public class SaleCorrectionMapper : ISaleCorrectionMapper
    {
        #region Fields
        /// <summary>
        /// The only collaborator, used for the JPK_V7 attribute list of each correction.
        /// </summary>
        private readonly IJPK_V7DocumentAttributeMapper jpk_V7DocumentAttributeMapper;
        #endregion

        #region Constructor
        /// <summary>
        /// Stored without a null check, so a null mapper makes Map throw when it reaches the JPK_V7
        /// step.
        /// </summary>
        public SaleCorrectionMapper(IJPK_V7DocumentAttributeMapper jpk_V7DocumentAttributeMapper)
        {
            this.jpk_V7DocumentAttributeMapper = jpk_V7DocumentAttributeMapper;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null for a null model. Otherwise money values are copied as they are, without
        /// the two-place rounding the printable document mappers apply.
        /// </summary>
        public SaleCorrection Map(SaleCorrectionModel model)
        {
            if (model == null)
            {
                return null;
            }

            SaleCorrection viewModel = new SaleCorrection();
            viewModel.Id = model.Oid;
            viewModel.DocumentNumber = model.DocumentNumber;
            viewModel.MasterDocumentOid = model.MasterDocumentOid;
            viewModel.Active = model.Active;
            // The enum casts do not validate: a number with no matching member still converts and
            // is kept as that raw value.
            viewModel.Canceled = (enumCancelationType)model.Canceled;
            // Only exactly 1 counts as true; 0, 2 or any other value gives false.
            viewModel.Buffer = model.Buffer == 1 ? true : false;
            viewModel.Settled = model.Settled == 1 ? true : false;
            viewModel.Fisacal = (enumFiscalizationStatus)model.Fiscal;
            viewModel.eInvoice = model.eInvoice;
            viewModel.SplitPayment = model.SplitPayment;
            viewModel.IssueDate = model.IssueDate;
            viewModel.SaleDate = model.SaleDate;
            viewModel.MaturityDate = model.MaturityDate;
            viewModel.TypeCode = model.TypeCode;
            viewModel.Series = model.Series;
            viewModel.NumberInSeries = model.NumberInSeries;
            viewModel.IssuerId = model.IssuerOid;
            viewModel.BuyerId = model.BuyerOid;
            viewModel.BuyerAddressId = model.BuyerAddressOid;
            viewModel.RecipientId = model.RecipientOid;
            viewModel.RecipientAddressId = model.RecipientAddressOid;
            viewModel.ThirdPartyContractorId = model.ThirdPartyContractorId;
            viewModel.ThirdPartyContractorAddressId = model.ThirdPartyContractorAddressId;
            viewModel.ReceivedBy = model.ReceivedBy;
            viewModel.DepartmentId = model.DepartmentOid;
            // PriceKind is cast directly, without the plus-one shift DocumentMapper applies, so a
            // stored 0 stays enum value 0.
            viewModel.PriceKind = (enumPriceKind)model.PriceKind;
            viewModel.SalePriceType = (enumSalePriceType)model.SalePriceType;
            viewModel.NetValue = model.NetValue;
            viewModel.NetValuePLN = model.NetValuePLN;
            viewModel.VatValuePLN = model.VatValuePLN;
            viewModel.GrossValue = model.GrossValue;
            viewModel.Currency = model.Currency;
            viewModel.CurrencyRate = model.CurrencyRate;
            viewModel.CurrencyRateCIT = model.CurrencyRateCIT;
            viewModel.PaymentRegistryId = model.PaymentRegistryOid;
            viewModel.PaymentFormId = model.PaymentFormOid;
            viewModel.CorrectionReason = model.CorrectionReason;
            viewModel.Marker = model.Marker;
            viewModel.CatalogId = model.CatalogOid;
            viewModel.KindId = model.KindOid;
            viewModel.Note = model.Note;
            // Converting the attributes, including any handling of a null list, is left to the
            // injected mapper.
            viewModel.JPK_V7Attributes = jpk_V7DocumentAttributeMapper.Map(model.JPK_V7Attributes);
            viewModel.StatusKSeF = model.StatusKSeF;
            viewModel.NumberKSeF = model.NumberKSeF;
            viewModel.IssueDateKSeF = model.IssueDateKSeF;
            viewModel.eArchiveId = model.eArchiveId;
            viewModel.IsSmeProcedure = model.IsSmeProcedure;

            #region Buyer
            // Fills the existing BuyerAddress object rather than assigning a new one. Names and
            // tax numbers come straight from the model, with no dimension override.
            viewModel.BuyerAddress.Name = model.BuyerName;
            viewModel.BuyerAddress.NIP = model.BuyerNIP;
            viewModel.BuyerAddress.City = model.BuyerCity;
            viewModel.BuyerAddress.PostCode = model.BuyerPostCode;
            viewModel.BuyerAddress.Street = model.BuyerStreet;
            viewModel.BuyerAddress.HouseNo = model.BuyerHouseNo;
            viewModel.BuyerAddress.ApartmentNo = model.BuyerApartmentNo;
            viewModel.BuyerAddress.CountryId = model.BuyerCountryId;
            #endregion

            #region Recipient
            viewModel.RecipientAddress.Name = model.RecipientName;
            viewModel.RecipientAddress.NIP = model.RecipientNIP;
            viewModel.RecipientAddress.City = model.RecipientCity;
            viewModel.RecipientAddress.PostCode = model.RecipientPostCode;
            viewModel.RecipientAddress.Street = model.RecipientStreet;
            viewModel.RecipientAddress.HouseNo = model.RecipientHouseNo;
            viewModel.RecipientAddress.ApartmentNo = model.RecipientApartmentNo;
            viewModel.RecipientAddress.CountryId = model.RecipientCountryId;
            #endregion

            #region ThirdParty
            // The third-party block mirrors the buyer and recipient blocks, filling the
            // ThirdPartyContractorAddress object the view model already holds.
            viewModel.ThirdPartyContractorAddress.Name = model.ThirdPartyContractorName;
            viewModel.ThirdPartyContractorAddress.NIP = model.ThirdPartyContractorNIP;
            viewModel.ThirdPartyContractorAddress.City = model.ThirdPartyContractorCity;
            viewModel.ThirdPartyContractorAddress.PostCode = model.ThirdPartyContractorPostCode;
            viewModel.ThirdPartyContractorAddress.Street = model.ThirdPartyContractorStreet;
            viewModel.ThirdPartyContractorAddress.HouseNo = model.ThirdPartyContractorHouseNo;
            viewModel.ThirdPartyContractorAddress.ApartmentNo = model.ThirdPartyContractorApartmentNo;
            viewModel.ThirdPartyContractorAddress.CountryId = model.ThirdPartyContractorCountryId;
            #endregion

            // The invoice kind is computed from the model's KSeF status and eInvoice flag, not
            // from the view model copies set above, so moving this line does not change its
            // result.
            viewModel.InvoiceKind = UtilityProvider.DetermineIssueInvoiceKind(model.StatusKSeF, model.eInvoice);
            return viewModel;
        }
        #endregion
    }
}
