/*
 * Maps one CStawkaVAT object to a VatRate view model with its id, code and rate value.
 */
using PrilaDex.HMF.Objects;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;

namespace PrilaDex.WebAPI.Module.Common.Services.Mappers
{
    /// <summary>
    /// Mapowanie stawek VAT.
    /// </summary>
    public partial class VatRateMapper : IVatRateMapper
    {
        public VatRate Map(CStawkaVAT stawka)
        {
            // A null rate object gives null.
            if (stawka == null)
                return null;
            return new VatRate { Id = stawka.id, Code = stawka.kod, Value = stawka.stawka };
        }
    }
}
