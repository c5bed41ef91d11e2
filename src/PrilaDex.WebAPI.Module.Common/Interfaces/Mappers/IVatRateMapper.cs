/*
 * Maps one CStawkaVAT rate object to a VatRate view model.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Mapowanie stawek VAT.
    /// </summary>
    public partial interface IVatRateMapper
    {
        VatRate Map(CStawkaVAT stawka);
    }
}
