/*
 * Unit of measure entry with a shortcut, description and Position, and a Guid stored alongside the
 * int Id.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;


public class UnitsOfMeasureElement 
{
    public int Id { get; set; }

    public Guid Guid { get; set; }

    public bool IsActive { get; set; }

    public string Shortcut { get; set; }

    public int Position { get; set; }

    public string Description { get; set; }
}
