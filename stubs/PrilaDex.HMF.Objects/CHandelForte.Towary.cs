// Stand-in for the ERP "Handel" COM object CHandelForte (enumerations of the product card) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Wyliczenia programu Handel używane przez kartotekę towarów.
    /// </summary>
    public partial class CHandelForte
    {
        /// <summary>Typ towaru (nazwy z dwóch wersji biblioteki).</summary>
        public enum _xTypTowaru
        {
            Towar = 0, xTT_Towar = 0,
            Usługa = 1, xTT_Usluga = 1, xTT_Produkt = 1,
            Paczka = 2, xTT_Koszt = 2,
            Kompletowany = 3,
            Kompletujący = 4,
            MateriałyNieskł = 5, xTT_Material = 5
        }

        /// <summary>Jednostka domyślna towaru.</summary>
        public enum _xJednostkaDomyslna { ustawowa = 0, dodatkowa1 = 1, dodatkowa2 = 2 }

        /// <summary>Tryb przeliczania Intrastat.</summary>
        public enum _xPrzelItTryb { normalny = 0, masa = 1, dodatkowaJm = 2, ptPrzelicznikUzup = dodatkowaJm }

        /// <summary>Sposób przeliczania cen sprzedaży.</summary>
        public enum _xSposobPrzeliczaniaCenSp { prcRęczne = 0, prcAutomatyczne = 1 }

        /// <summary>Parametr ceny: narzut lub marża.</summary>
        public enum _xTypParamCeny { narzut = 0, marza = 1 }

        /// <summary>Zaokrąglanie cen.</summary>
        public enum _xZaokraglanieCen { brak = 0 }

        /// <summary>Rodzaj przeliczenia cen towaru: ceny sprzedaży od ceny bazowej, cena zakupu od ceny w walucie.</summary>
        public enum _xTypCenySp { cstPrzelicz = 0, xTCS_Zakup = 1 }
    }
}
