/*
 * Plain delivery position record with no attributes or logic. It holds short Flag, SubTyp and Typ
 * codes, Kod, nullable references (IdDw, IdDkPz, IdKh, IdDkzk, IdTw), Numer, Data, the double
 * amounts Ilosc, IloscDoSp, Cena, WartoscDoSp, IloscPz, Stan and WartoscSt, Magazyn, Bufor, a Guid
 * and KrajPochodzenia.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

public class DeliveryPosition
{
    public int Id { get; set; }

    public short Flag { get; set; }

    public short SubTyp { get; set; }

    public short Typ { get; set; }

    public string Kod { get; set; }

    /// <summary>
    /// These references are nullable, so a position may lack any of them.
    /// </summary>
    public int? IdDw { get; set; }

    public int? IdDkPz { get; set; }

    public int? IdKh { get; set; }

    public int? IdDkzk { get; set; }
    public int Numer { get; set; }

    public int? IdTw { get; set; }

    public DateTime Data { get; set; }

    public double Ilosc { get; set; }

    public double IloscDoSp { get; set; }

    public double Cena { get; set; }

    public double WartoscDoSp { get; set; }

    public int Magazyn { get; set; }

    public double IloscPz { get; set; }

    public double Stan { get; set; }

    public double WartoscSt { get; set; }

    public int Bufor { get; set; }

    public Guid Guid { get; set; }
    public int? KrajPochodzenia { get; set; }
}
