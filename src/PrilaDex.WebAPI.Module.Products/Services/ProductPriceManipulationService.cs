/*
 * Provides shared helpers for services that write price settings onto a CTowar object. Each helper
 * handles one group of fields. Most pass a setter of the object and the new value through
 * Validate, inherited from ValidationService, and a few assign fields directly. A null input falls
 * back to a fixed default, to a reset of amount and currency, or to no change, depending on the
 * helper and, for the calculation prices, on the isNew flag. Sale prices are changed only for
 * types that appear as active in the supplied PriceTypeModel list.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Products.ViewModels.Prices;
using PrilaDex.WebAPI.Module.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.WebAPI.Module.Products.Services
{
	public abstract class ProductPriceManipulationService : ValidationService
    {
        protected void SetPriceNegotiation(CTowar tw, bool mode) => 
            Validate(tw.UstawNegocjacjaCen, mode);

        protected void SetCurrencyMode(CTowar tw, bool mode) => 
            Validate(tw.UstawTrybWal, mode);

        /// <summary>
        /// A null type selects prcRęczne. Otherwise the value is cast to _xSposobPrzeliczaniaCenSp
        /// by its underlying number, so the two enums must keep matching numeric values.
        /// </summary>
        protected void SetRecalcuteType(CTowar tw, enumPriceRecalculateType? priceRecalculateType)
        {
            if (priceRecalculateType.HasValue)
            {
                Validate(tw.UstawPrzeliczanieCen, (CHandelForte._xSposobPrzeliczaniaCenSp) priceRecalculateType);
            }
            else 
            {
                Validate(tw.UstawPrzeliczanieCen, CHandelForte._xSposobPrzeliczaniaCenSp.prcRęczne);
            }
        }

        /// <summary>
        /// Written straight to the field without Validate. The enum is stored as a short, and null
        /// stores NotShow.
        /// </summary>
        protected void SetSettlementMethod(CTowar tw, enumSettlementMethod? settlementMethod)
        {
            if (settlementMethod.HasValue)
            {
                tw.metodaRozLIFO = (short)settlementMethod;
            }
            else
            {
                tw.metodaRozLIFO = (short)enumSettlementMethod.NotShow;
            }
        }

        /// <summary>
        /// Null falls back to typMarża; the cast between the two enums goes by numeric value.
        /// </summary>
        protected void SetPriceParameter(CTowar tw, enumPriceParameter? priceParameter)
        {
            if (priceParameter.HasValue)
            {
                tw.typParamCenMarza = (CHandelForte._xTypParamCeny)priceParameter.Value;
            }
            else
            {
                tw.typParamCenMarza = (CHandelForte._xTypParamCeny)enumPriceParameter.typMarża;
            }
        }

        /// <summary>
        /// Null stores the None rounding, again converted by numeric value.
        /// </summary>
        protected void SetRounding(CTowar tw, enumPriceRounding? priceRounding)
        {
            if (priceRounding.HasValue)
            {
                tw.zaokrCen = (CHandelForte._xZaokraglanieCen)priceRounding.Value;
            }
            else
            {
                tw.zaokrCen = (CHandelForte._xZaokraglanieCen)enumPriceRounding.None;
            }
        }

        /// <summary>
        /// Clears the base price fully: zero amount, empty currency and DateTime.MinValue as the
        /// date.
        /// </summary>
        protected void ResetBasePrice(CTowar tw)
        {
            Validate(tw.cenaBaz.UstawCene, decimal.Zero);
            Validate(tw.cenaBaz.UstawWalute, string.Empty);
            Validate(tw.cenaBaz.UstawDate, DateTime.MinValue);
        }

        protected void ResetPurchasePrice(CTowar tw)
        {
            Validate(tw.cenaZak.UstawCene, decimal.Zero);
            Validate(tw.cenaZak.UstawWalute, string.Empty);
            Validate(tw.cenaZak.UstawDate, DateTime.MinValue);
        }

        /// <summary>
        /// Only active types are visited, and a PriceType of 0 is skipped. PriceSalePrice1 to
        /// PriceSalePrice4 get their link flag set to true, and every other type gets false. The
        /// entry is found by the type's description. When GetCenaTowaru returns null, the
        /// null-conditional call skips it instead of throwing. These link calls bypass Validate.
        /// </summary>
        protected void ResetSalePrices(CTowar tw, List<PriceTypeModel> types)
        {
            foreach (var type in types.Where(x => x.Active))
            {
                if (type.PriceType == 0)
                {
                    continue;
                }

                switch ((enumSalePriceType)type.PriceType)
                {
                    case enumSalePriceType.PriceSalePrice1:
                    case enumSalePriceType.PriceSalePrice2:
                    case enumSalePriceType.PriceSalePrice3:
                    case enumSalePriceType.PriceSalePrice4:
                        tw.GetCenaTowaru(((enumSalePriceType)type.PriceType).GetDescription())?.UstawPowiazanieCeny(true);
                        break;
                    default:
                        tw.GetCenaTowaru(((enumSalePriceType)type.PriceType).GetDescription())?.UstawPowiazanieCeny(false);
                        break;
                }
            }
        }

        /// <summary>
        /// With a value, amount and currency are written, with Currency passed through SafeNull.
        /// With null, an existing product (isNew false) gets amount 0 and an empty currency, and a
        /// new product is left untouched. The duty, excise and currency purchase setters below
        /// follow the same rule.
        /// </summary>
        protected void SetCalcOther(CTowar tw, ProductPrice calcOther, bool isNew = false) 
        {
            if (calcOther != null)
            {
                Validate(tw.kalkInne.UstawCene, calcOther.Value);
                Validate(tw.kalkInne.UstawWalute, calcOther.Currency.SafeNull());
            }
            else if (!isNew)
            {
                Validate(tw.kalkInne.UstawCene, decimal.Zero);
                Validate(tw.kalkInne.UstawWalute, string.Empty);
            }
        } 
        
        protected void SetCalcDuty(CTowar tw, ProductPrice calcDuty, bool isNew = false) 
        {
            if (calcDuty != null)
            {
                Validate(tw.kalkClo.UstawCene, calcDuty.Value);
                Validate(tw.kalkClo.UstawWalute, calcDuty.Currency.SafeNull());
            }
            else if (!isNew)
            {
                Validate(tw.kalkClo.UstawCene, decimal.Zero);
                Validate(tw.kalkClo.UstawWalute, string.Empty);
            }
        }

        protected void SetCalcExcise(CTowar tw, ProductPrice calcExcise, bool isNew = false)
        {
            if (calcExcise != null)
            {
                Validate(tw.kalkAkc.UstawCene, calcExcise.Value);
                Validate(tw.kalkAkc.UstawWalute, calcExcise.Currency.SafeNull());
            }
            else if (!isNew)
            {
                Validate(tw.kalkAkc.UstawCene, decimal.Zero);
                Validate(tw.kalkAkc.UstawWalute, string.Empty);
            }
        } 
        
        protected void SetPurchasePriceInCurrency(CTowar tw, ProductPrice purchasePriceInCurrency, bool isNew = false)
        {
            if (purchasePriceInCurrency != null)
            {
                Validate(tw.cenaZakW.UstawCene, purchasePriceInCurrency.Value);
                Validate(tw.cenaZakW.UstawWalute, purchasePriceInCurrency.Currency.SafeNull());
            }
            else if (!isNew)
            {
                Validate(tw.cenaZakW.UstawCene, decimal.Zero);
                Validate(tw.cenaZakW.UstawWalute, string.Empty);
            }
        }

        /// <summary>
        /// All three exchange-rate fields are assigned directly, without Validate and without
        /// checks.
        /// </summary>
        protected void SetExchangeRate(CTowar tw, decimal currencyRateWithoutConversion, decimal currencyRate, DateTime currencyRateDate)
        {
            tw.kursWalBezPrzel = currencyRateWithoutConversion;
            tw.kursWal = currencyRate;
            tw.dataKursWal = currencyRateDate;
        }

        /// <summary>
        /// Unlike the calculation setters, a null purchase price changes nothing; clearing is left
        /// to ResetPurchasePrice.
        /// </summary>
        protected void SetPurchasePrice(CTowar tw, ProductPrice purchasePrice) 
        {
            if (purchasePrice != null)
            {
                Validate(tw.cenaZak.UstawCene, purchasePrice.Value);
                Validate(tw.cenaZak.UstawWalute, purchasePrice.Currency.SafeNull());
            }
        }

        /// <summary>
        /// A null base price keeps the current one. When one is given, its date is written along
        /// with amount and currency.
        /// </summary>
        protected void SetBasePrice(CTowar tw, ProductBasePrice basePrice)
        {
            if (basePrice != null)
            {
                Validate(tw.cenaBaz.UstawCene, basePrice.Value);
                Validate(tw.cenaBaz.UstawWalute, basePrice.Currency.SafeNull());
                Validate(tw.cenaBaz.UstawDate, basePrice.Date);
            }
        }

        /// <summary>
        /// Recalculation with cstPrzelicz runs only when the flag is true.
        /// </summary>
        protected void RecalculateSalePrices(CTowar tw, bool recalculate)
        {
            if (recalculate)
            {
                Validate(tw.PrzeliczCeny, CHandelForte._xTypCenySp.cstPrzelicz);
            }
        }

        /// <summary>
        /// A null list is ignored. Null entries, types missing or inactive in the types list, and
        /// types with no price entry on the object are skipped. Each remaining entry gets its link
        /// flag, currency and parameter type, then one percentage: MarkupPercent when the parameter
        /// is typMarża, ProfitPercent otherwise.
        /// </summary>
        protected void SetSalePricesParameters(CTowar tw, List<ProductSalePrice> salePrices, List<PriceTypeModel> types)
        {
            if (salePrices is null)
            {
                return;
            }

            foreach (var salePrice in salePrices)
            {
				if (!(salePrice is null) && types.Exists(x => x.Active && x.PriceType == (int)salePrice.Type))
				{
					CCenaTowaru cenaTowaru = tw.GetCenaTowaru(salePrice.Type.GetDescription());

					if (!(cenaTowaru is null))
					{
						Validate(cenaTowaru.UstawPowiazanieCeny, salePrice.LinkedWithBasePrice);
						Validate(cenaTowaru.UstawWalute, salePrice.Currency.SafeNull());
						Validate(cenaTowaru.UstawTypParametru, (CHandelForte._xTypParamCeny)salePrice.PriceParameter);

						if (salePrice.PriceParameter == enumPriceParameter.typMarża)
						{
							Validate(cenaTowaru.UstawParametr, salePrice.MarkupPercent);
						}
						else
						{
							Validate(cenaTowaru.UstawParametr, salePrice.ProfitPercent);
						}
					}
				}
			}
        }

        /// <summary>
        /// Applies the same filters as SetSalePricesParameters. The amount is skipped only when
        /// AutomaticValue and LinkedWithBasePrice are both true. For example, AutomaticValue true
        /// with LinkedWithBasePrice false still writes salePrice.Value.
        /// </summary>
        protected void SetSalePricesValue(CTowar tw, List<ProductSalePrice> salePrices, List<PriceTypeModel> types)
        {
			if (salePrices is null)
			{
				return;
			}

			foreach (var salePrice in salePrices)
			{
				if (!(salePrice is null) && types.Exists(x => x.Active && x.PriceType == (int)salePrice.Type))
				{
					var cenaTowaru = tw.GetCenaTowaru(salePrice.Type.GetDescription());
					
					if (!(cenaTowaru is null))
					{
						if (!salePrice.AutomaticValue || !salePrice.LinkedWithBasePrice)
						{
							Validate(cenaTowaru.UstawCene, salePrice.Value);
						}
					}
				}
			}
		}
	}
}
