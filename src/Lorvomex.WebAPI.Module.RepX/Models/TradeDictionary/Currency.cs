using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.Interface.Enums;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

/// <summary>
/// Currency dictionary entry. The audit fields are nullable, so a record without creator or
/// modification data reads them as null rather than 0 or a minimum date.
/// </summary>
public class Currency
{
    public int Id { get; set; }

    public bool IsActive { get; set; }

    public string Shortcut { get; set; }

    /// <summary>
    /// Pelna nazwa waluty
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Liczba jednostek waluty obcej wymieniana na od razu 1 (jedna) jednostke waluty podstawowej. Domyślnie 1 jednostka waluty obcej.
    /// </summary>
    public int ExchangeRateAmount { get; set; }

    /// <summary>
    /// Identyfikator operatora, ktory utworzyl rekord walut
    /// </summary>
    public int? CreatedBy { get; set; }

    /// <summary>
    /// Data utworzenia rekordu walut
    /// </summary>
    public DateTime? CreateDate { get; set; }

    /// <summary>
    /// Identyfikator operatora, ktory ostatnio zmodyfikowal rekord walut
    /// </summary>
    public int? ModifiedBy { get; set; }

    /// <summary>
    /// Data ostatniej modyfikacji rekordu walut
    /// </summary>
    public DateTime? ModificationDate { get; set; }
    public Currency()
    {
    }
}
