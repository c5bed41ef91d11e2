// Stand-in for the ERP "Handel" COM object CHFactory (data of the session: products, dictionaries, rates, documents) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Dane firmy udostępniane przez sesję programu Handel (kartoteki i słowniki).
    /// </summary>
    public partial class CHFactory
    {
        /// <summary>Zapisane towary (id -> karta).</summary>
        public Dictionary<int, CTowar> Towary { get; } = new Dictionary<int, CTowar>();
        /// <summary>Rodzaje towarów.</summary>
        public List<CRodzaje> RodzajeTw { get; } = new List<CRodzaje> { new CRodzaje { id = 1, kod = "Towary", nazwa = "Towary", domyslny = true } };
        /// <summary>Stawki VAT.</summary>
        public List<CStawkaVAT> StawkiVAT { get; } = new List<CStawkaVAT>
        {
            new CStawkaVAT { id = 1, kod = "23%", stawka = 23m }, new CStawkaVAT { id = 2, kod = "8%", stawka = 8m },
            new CStawkaVAT { id = 3, kod = "5%", stawka = 5m }, new CStawkaVAT { id = 4, kod = "0%", stawka = 0m },
            new CStawkaVAT { id = 5, kod = "zw", stawka = 0m }
        };
        /// <summary>Fundusze promocji produktów rolnych.</summary>
        public List<CFunduszPR> FunduszePR { get; } = new List<CFunduszPR>();
        /// <summary>Waluty (kody).</summary>
        public List<string> Waluty { get; } = new List<string> { "PLN" };
        /// <summary>Kursy walut (data, waluta, rodzaj kursu).</summary>
        public List<CKurs> Kursy { get; } = new List<CKurs>();
        /// <summary>Liczba znaczników towarów (wartości 0..n-1).</summary>
        public short LiczbaZnacznikow { get; set; } = 10;
        /// <summary>Zaimportowane dokumenty (nazwa obiektu, id) -> rekord importu.</summary>
        public Dictionary<Tuple<string, int>, CIORec> Dokumenty { get; } = new Dictionary<Tuple<string, int>, CIORec>();

        private int ostatnieId;

        internal int NoweId()
        {
            foreach (var key in Towary.Keys)
                if (key > ostatnieId) ostatnieId = key;
            return ++ostatnieId;
        }
    }
}
