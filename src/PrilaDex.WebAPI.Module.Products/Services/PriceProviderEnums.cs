using System;

namespace PrilaDex.WebAPI.Module.Products.Services
{
    /// <summary>
    /// Enum określający źródło pochodzenia wybranej bazowej ceny produktu.
    /// </summary>
    [Flags]
    public enum enumPriceDiscountHierarchy
    {
        /// <summary>
        /// Nie zidentyfikować.
        /// </summary>
        Unidentify = 0,

        /// <summary>
        /// Upust działowy.
        /// </summary>
        Department = 1,

        /// <summary>
        /// Ograniczenie czasowe.
        /// </summary>
        TimeLimit = 2,

        /// <summary>
        /// Poziom grupy kontrahentów - wszyscy kontrahenci. Dodatkowe filtry wyliczane w procedurze.
        /// </summary>
        AllContractors = 4,

        /// <summary>
        /// Poziom grupy towaru.
        /// </summary>
        ProductKind = 8,
        
        /// <summary>
        /// Poziom kartoteki towaru.
        /// </summary>
        Product = 32,

        /// <summary>
        /// Poziom kartoteki Kontrahenta.
        /// </summary>
        Contractor = 64,

        /// <summary>
        /// Poziom grupy kontrahentów.
        /// </summary>
        ContractorKind = 16,
    }

    /// <summary>
    /// Enum określający źródło pochodzenia wybranej bazowej ceny produktu.
    /// </summary>
    public enum enumBasePriceSource
    {
        /// <summary>
        /// Nie zidentyfikowano poziomu rabatu.
        /// </summary>
        Undefined,
        /// <summary>
        /// Cena bazowa produktu (Magazyn).
        /// </summary>
        ProductPrice,
        /// <summary>
        /// Cena indywidulna klienta (Klienci).
        /// </summary>
        IndividualPrice,
        /// <summary>
        /// Cena z cennika (Sprzedaż - cenniki.).
        /// </summary>
        PriceList,
    }
}
