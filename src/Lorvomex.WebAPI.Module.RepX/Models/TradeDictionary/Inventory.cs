using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

/// <summary>
/// IsActive and UseInInventoryDocumentReportsAsReceiver are bits of Flag, not stored values of
/// their own.
/// </summary>
public class Inventory
{
    private const short ActiveFlag = 0x0080; //128, 10000000

    private const short UseInInventoryDocumentReportsAsReceiverDataFlag = 0x0020; //32, 00100000

    public int Id { get; set; }

    public short Flag { get; set; }

    public string Shortcut { get; set; }

    public string Name { get; set; }

    public bool IsActive
    {
        // E.g. Flag 0x00A0 (160) has both bits set, so IsActive and
        // UseInInventoryDocumentReportsAsReceiver are both true.
        get => (Flag & ActiveFlag) == ActiveFlag;
        set
        {
            // Only bit 0x0080 changes: setting IsActive to false on 0x00A0 leaves 0x0020 (32).
            if (value)
                Flag |= ActiveFlag;
            else
                Flag &= ~ActiveFlag;
        }
    }

    /// <summary>
    /// Read-only. To change it, edit Flag directly.
    /// </summary>
    public bool UseInInventoryDocumentReportsAsReceiver
    {
        get => (Flag & UseInInventoryDocumentReportsAsReceiverDataFlag) == UseInInventoryDocumentReportsAsReceiverDataFlag;
    }

    /// <summary>
    /// Kod oddziału
    /// </summary>
    public string InventoryCode { get; set; }

    /// <summary>
    /// Pełna nazwa oddziału
    /// </summary>
    public string InventoryName { get; set; }

    /// <summary>
    /// Adres - miejscowość
    /// </summary>
    public string InventoryCity { get; set; }

    /// <summary>
    /// Adres - ulica
    /// </summary>
    public string InventoryStreet { get; set; }

    /// <summary>
    /// Adres - numer domu
    /// </summary>
    public string InventoryHouseNumber { get; set; }

    /// <summary>
    /// Adres - numer mieszkania
    /// </summary>
    public string InventoryApartmentNumber { get; set; }

    /// <summary>
    /// Adres - kod pocztowy
    /// </summary>
    public string InventoryPostalCode { get; set; }

    /// <summary>
    /// NIP (Numer identyfikacji podatkowej)
    /// </summary>
    public string InventoryNip { get; set; }

    /// <summary>
    /// Województwo
    /// </summary>
    public string Province { get; set; }

    /// <summary>
    /// Telefon 1
    /// </summary>
    public string Telephone1 { get; set; }

    /// <summary>
    /// Telefon 2
    /// </summary>
    public string Telephone2 { get; set; }

    /// <summary>
    /// Faks
    /// </summary>
    public string Fax { get; set; }

    /// <summary>
    /// Adres e-mail
    /// </summary>
    public string Email { get; set; }

    /// <summary>
    /// Adres strony WWW
    /// </summary>
    public string WWW { get; set; }
}
