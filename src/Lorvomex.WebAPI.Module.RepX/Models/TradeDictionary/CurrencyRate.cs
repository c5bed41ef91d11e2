/*
 * Exchange rate Value of the currency with CurrencyId on a given Date, plus an active flag.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class CurrencyRate
{
    public int Id { get; set; }

    public bool Active { get; set; }

    public int CurrencyId { get; set; }

    public DateTime Date { get; set; }

    public double Value { get; set; }
}
