// Stand-in for the ERP "Handel" COM object CTowar (product card) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Karta towaru programu Handel: odczyt, edycja i zapis w danych sesji (<see cref="CHFactory.Towary"/>).
    /// </summary>
    public partial class CTowar : IDisposable
    {
        private readonly CHFactory factory;
        private CTowar zapisany;
        private bool edycja;
        private readonly Dictionary<string, CCenaTowaru> ceny = new Dictionary<string, CCenaTowaru>(StringComparer.OrdinalIgnoreCase);

        public CTowar(CHFactory factory)
        {
            this.factory = factory;
            kompletTw = new CZestawyKompTw(factory);
        }

        public int id { get; private set; }
        public string kod { get; set; } = string.Empty;
        public string nazwa { get; set; }
        public bool aktywny { get; set; } = true;
        public CHandelForte._xTypTowaru typ { get; set; }
        public string kodPaskowy { get; set; }
        public string PKWiU { get; set; }
        public string PCN { get; set; }
        public string PCNpelny { get; set; }
        public int szablonDost { get; set; }
        public string nazwaFiskal { get; set; }
        public CFunduszPR funduszPR { get; set; }
        public bool negocjacjaCen { get; set; }
        public bool vat50 { get; set; }
        public bool odwrotneObciazenie { get; set; }
        public bool mpp { get; set; }
        public string jpk_v7 { get; set; } = string.Empty;
        public CHandelForte._xZaokraglanieCen zaokrCen { get; set; }
        public CHandelForte._xSposobPrzeliczaniaCenSp przeliczCenSp { get; set; }
        public short metodaRozLIFO { get; set; }
        public CHandelForte._xTypParamCeny typParamCenMarza { get; set; }
        public bool czyKomplStaly { get; set; }
        public bool czyKomplSuma { get; set; }
        public bool czyKomplSkladowe { get; set; }
        public bool trybWalutowy { get; set; }
        public decimal kursWalBezPrzel { get; set; }
        public decimal kursWal { get; set; }
        public decimal przelicznikWal { get; set; }
        public DateTime dataKursWal { get; set; }
        public decimal stanMin { get; set; }
        public decimal stanMax { get; set; }
        public string notatka { get; private set; }
        public short znacznik { get; private set; }
        public string idFK { get; set; }
        public string parametrFK { get; set; }
        public string jm { get; set; }
        public string jmDod1 { get; set; }
        public string jmDod2 { get; set; }
        public string jmDom { get; set; }
        public string jmPrezentowana { get; set; }
        public string jmUzup { get; set; }
        public CHandelForte._xJednostkaDomyslna jmDomyslna { get; set; }
        public decimal przelJmDod1 { get; private set; }
        public decimal przelJmDod2 { get; private set; }
        public decimal przelJmDom { get; set; }
        public decimal przelMasa { get; private set; }
        public decimal przelJednUz { get; private set; }
        public CHandelForte._xPrzelItTryb przelIt { get; private set; }
        public CCenaTowaru cenaBaz { get; private set; } = new CCenaTowaru { nazwa = "bazowa" };
        public CCenaTowaru cenaZak { get; private set; } = new CCenaTowaru { nazwa = "zakupu" };
        public CCenaTowaru cenaZakW { get; private set; } = new CCenaTowaru { nazwa = "zakupu w walucie" };
        public CCenaTowaru kalkInne { get; private set; } = new CCenaTowaru { nazwa = "inne" };
        public CCenaTowaru kalkAkc { get; private set; } = new CCenaTowaru { nazwa = "akcyza" };
        public CCenaTowaru kalkClo { get; private set; } = new CCenaTowaru { nazwa = "cło" };
        public CRodzaje rodzaj { get; private set; }
        public CStawkaVAT stVAT { get; set; }
        public int katalog { get; private set; }
        public CZestawyKompTw kompletTw { get; private set; }
        /// <summary>Wartości wymiarów (klasyfikacji) karty: id definicji wymiaru -> wartość.</summary>
        public Dictionary<int, string> wymiary { get; private set; } = new Dictionary<int, string>();

        public int Load(int oid)
        {
            return wczytaj(factory.Towary.TryGetValue(oid, out var towar) ? towar : null);
        }

        public int Load(string kodTowaru)
        {
            CTowar found = null;
            foreach (var towar in factory.Towary.Values)
                if (string.Equals(towar.kod, kodTowaru, StringComparison.OrdinalIgnoreCase)) found = towar;
            return wczytaj(found);
        }

        private int wczytaj(CTowar towar)
        {
            if (towar == null)
            {
                id = 0;
                factory.Komunikaty.Dodaj(1, 2001, "Towar '' nie istnieje, prawdopodobnie został usunięty.");
                return 771;
            }
            kopiuj(towar, this);
            zapisany = towar;
            return 0;
        }

        public int Edit() { edycja = true; return 0; }

        public int Undo()
        {
            if (zapisany != null) kopiuj(zapisany, this);
            edycja = false;
            return 0;
        }

        /// <summary>Sprawdza kartę; błędy trafiają do komunikatów fabryki. Zwraca 0 gdy karta jest poprawna.</summary>
        public int Validate(bool komunikaty)
        {
            int err = 0;
            if (string.IsNullOrEmpty(kod)) { err = 1; if (komunikaty) factory.Komunikaty.Dodaj(1, 1001, "Kod towaru nie może być pusty."); }
            foreach (var towar in factory.Towary.Values)
                if (towar.id != id && string.Equals(towar.kod, kod, StringComparison.OrdinalIgnoreCase))
                { err = 1; if (komunikaty) factory.Komunikaty.Dodaj(1, 1002, $"Towar o kodzie '{kod}' już istnieje."); }
            return err;
        }

        public int Save()
        {
            if (!edycja) return 1;
            if (Validate(true) != 0) return 771;
            if (id == 0) id = factory.NoweId();
            var kopia = new CTowar(factory);
            kopiuj(this, kopia);
            factory.Towary[id] = kopia;
            zapisany = kopia;
            edycja = false;
            return 0;
        }

        public CCenaTowaru GetCenaTowaru(string nazwaCeny)
        {
            if (string.IsNullOrEmpty(nazwaCeny)) return null;
            if (!ceny.TryGetValue(nazwaCeny, out var cena))
                ceny[nazwaCeny] = cena = new CCenaTowaru { nazwa = nazwaCeny };
            return cena;
        }

        public int UstawKod(string value) { if (string.IsNullOrEmpty(value)) return 1; kod = value; return 0; }
        public int UstawAktywny(bool value) { aktywny = value; return 0; }
        public int UstawTyp(CHandelForte._xTypTowaru value) { typ = value; return 0; }
        public int UstawKatalog(int value) { katalog = value; return 0; }
        public int UstawZnacznik(CZnacznik value) { if (value == null) return 1; znacznik = value.wartosc; return 0; }
        public int UstawRodzaj(CRodzaje value) { if (value == null) return 1; rodzaj = value; return 0; }
        public int UstawPrzelJmDod1(decimal value) { if (value < 0) return 1; przelJmDod1 = value; return 0; }
        public int UstawPrzelJmDod2(decimal value) { if (value < 0) return 1; przelJmDod2 = value; return 0; }
        public int UstawPrzelMasa(decimal value) { if (value < 0) return 1; przelMasa = value; return 0; }
        public int UstawPrzelJednUz(decimal value) { if (value < 0) return 1; przelJednUz = value; return 0; }
        public int UstawPrzelIt(CHandelForte._xPrzelItTryb value) { przelIt = value; return 0; }
        public int ZapiszNotatke(string value) { notatka = value; return 0; }
        public int UstawNegocjacjaCen(bool value) { negocjacjaCen = value; return 0; }
        public int UstawTrybWal(bool value) { trybWalutowy = value; return 0; }
        public int UstawPrzeliczanieCen(CHandelForte._xSposobPrzeliczaniaCenSp value) { przeliczCenSp = value; return 0; }

        /// <summary>
        /// Przelicza ceny sprzedaży powiązane z ceną bazową (narzut/marża); przy xTCS_Zakup najpierw cenę zakupu z ceny w walucie, kursu i kosztów.
        /// </summary>
        public int PrzeliczCeny(CHandelForte._xTypCenySp rodzajPrzeliczenia)
        {
            if (rodzajPrzeliczenia == CHandelForte._xTypCenySp.xTCS_Zakup)
                cenaZak.cena = cenaZakW.cena * (kursWal == 0 ? 1 : kursWal) + kalkInne.cena + kalkClo.cena + kalkAkc.cena;
            foreach (var cena in ceny.Values)
            {
                if (!cena.powiazanieCeny) continue;
                if (cena.typParam == (int)CHandelForte._xTypParamCeny.marza)
                    cena.cena = cena.marza >= 100 ? 0 : decimal.Round(cenaBaz.cena / (1 - cena.marza / 100m), 2);
                else
                    cena.cena = decimal.Round(cenaBaz.cena * (1 + cena.narzut / 100m), 2);
            }
            return 0;
        }

        private static void kopiuj(CTowar z, CTowar doTowaru)
        {
            var ceny = new Dictionary<string, CCenaTowaru>(StringComparer.OrdinalIgnoreCase);
            foreach (var cena in z.ceny) ceny[cena.Key] = cena.Value.Kopia();
            foreach (var pole in typeof(CTowar).GetProperties())
                if (pole.CanWrite || pole.GetSetMethod(true) != null)
                    pole.SetValue(doTowaru, pole.GetValue(z));
            doTowaru.id = z.id;
            doTowaru.cenaBaz = z.cenaBaz.Kopia(); doTowaru.cenaZak = z.cenaZak.Kopia(); doTowaru.cenaZakW = z.cenaZakW.Kopia();
            doTowaru.kalkInne = z.kalkInne.Kopia(); doTowaru.kalkAkc = z.kalkAkc.Kopia(); doTowaru.kalkClo = z.kalkClo.Kopia();
            doTowaru.kompletTw = z.kompletTw.Kopia();
            doTowaru.wymiary = new Dictionary<int, string>(z.wymiary);
            doTowaru.ceny.Clear();
            foreach (var cena in ceny) doTowaru.ceny[cena.Key] = cena.Value;
        }

        public void Dispose() { }
    }
}
