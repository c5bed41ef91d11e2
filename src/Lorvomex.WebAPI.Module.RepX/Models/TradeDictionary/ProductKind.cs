
namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

/// <summary>
/// CardName is a read-only alias of Shortcut, so changing Shortcut changes CardName too.
/// </summary>
public class ProductKind
{
    /// <summary>
    /// Id rodzaju towaru
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Nazwa rodzaju towaru wg którego tworzona jest karta towaru - używane przy tworzeniu kart towarów
    /// </summary>
    public string CardName
    {
        get
        {
            return Shortcut;
        }
    }

    /// <summary>
    /// Flag and IsActive are independent here: unlike Inventory, IsActive is not derived from Flag.
    /// </summary>
    public short Flag { get; set; }

    public bool IsActive { get; set; }

    public string Shortcut { get; set; }

    public string Name { get; set; }

    public int? FullNameId { get; set; }

    public short Tag { get; set; }

    public string UnitOfMeassure { get; set; }

    /// <summary>
    /// VatRateId and VatRate are set separately. Nothing here keeps them in step, and either may be
    /// null.
    /// </summary>
    public int? VatRateId { get; set; }

    public VatRate VatRate { get; set; }
    /// <summary>
    /// Typ dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
    /// </summary>
    public string DocumentType { get; set; }

    /// <summary>
    /// Seria dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
    /// </summary>
    public string DocumentSeries { get; set; }

    /// <summary>
    /// Typ dokumetu handlu korzystającego z rodzaju towarów - uzywane to tworzenia karty towaru
    /// </summary>
    public short DocumentBaseType { get; set; }
}
