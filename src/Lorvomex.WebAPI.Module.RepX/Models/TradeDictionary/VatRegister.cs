using PrilaDex.WebAPI.DAL.Attributes;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

/// <summary>
/// Active state lives in bit 0x0080 of Flag, as in InventoryRegister.
/// </summary>
public class VatRegister
{
    private const short ActiveFlag = 0x0080; //128, 10000000

    public int Id { get; set; }

    public short Flag { get; set; }

    /// <summary>
    /// Kod rejestru VAT
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Pełna nazwa rejestru VAT
    /// </summary>
    public string Name { get; set; }

    public bool IsActive
    {
        get => (Flag & ActiveFlag) == ActiveFlag;
        set
        {
            // The setter keeps other bits, e.g. 0x0081 set to inactive becomes 0x0001.
            if (value)
                Flag |= ActiveFlag;
            else
                Flag &= ~ActiveFlag;
        }
    }

    /// <summary>
    /// Typ rejestru VAT - 1:Sprzedaży, 2:Zakupu, 3:Virtualny, 6: OSS, 7: IOSS
    /// </summary>
    public int Type { get; set; }
}
