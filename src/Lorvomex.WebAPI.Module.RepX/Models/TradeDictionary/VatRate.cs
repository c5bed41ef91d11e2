/*
 * VAT rate dictionary row whose Flag short packs the active, RR and NP bits, read and written
 * through IsActive, IsRR and IsNP. Two instances are equal when Id, Name and Value match, and the
 * hash code is the Id.
 */
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.Interface.Enums;
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class VatRate
{
    /// <summary>
    /// Single-bit masks inside Flag. Each setter changes only its own bit and leaves the others as
    /// they are.
    /// </summary>
    public static short ActiveFlag = 0x0080; //128, 10000000
    public static short RRFlag = 0x0100; //256, 100000000
    public static short NPFlag = 0x0200; //512, 1000000000
    
    public int Id { get; set; }
    public short Flag { get; set; }
    public VatRateType Type { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public double Value { get; set; }

    public DateTime? DateFrom { get; set; }
    public DateTime? DateTo { get; set; }
    public int OrderNumber { get; set; }


    public bool IsActive
    {
        get => (Flag & ActiveFlag) != 0;
        set
        {
            if (value)
                Flag |= ActiveFlag;
            else
                Flag = (short)(Flag & ~ActiveFlag);
        }
    }
    public bool IsRR
    {
        get => (Flag & RRFlag) != 0;
        set
        {
            if (value)
                Flag |= RRFlag;
            else
                Flag = (short)(Flag & ~RRFlag);
        }
    }
    public bool IsNP
    {
        get => (Flag & NPFlag) != 0;
        set
        {
            if (value)
                Flag |= NPFlag;
            else
                Flag = (short)(Flag & ~NPFlag);
        }
    }
    public override bool Equals(object obj)
    {
        if (obj is VatRate vat)
        {
            // Value is compared with exact double equality.
            if (vat.Id == Id && vat.Name == Name && vat.Value == Value)
            {
                return true;
            }
        }

        // When Id, Name or Value differ, or obj is not a VatRate, this falls back to reference
        // equality.
        return base.Equals(obj);
    }

    /// <summary>
    /// Objects that are equal always share an Id, so hashing on Id alone stays consistent with
    /// Equals.
    /// </summary>
    public override int GetHashCode() => Id;
}
