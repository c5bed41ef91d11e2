// Stand-in for the ERP "Handel" COM object CZestKompTw (element of a product set) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Element kompletu towaru.
    /// </summary>
    public partial class CZestKompTw
    {
        private readonly CHFactory factory;

        public CZestKompTw(CHFactory factory) { this.factory = factory; }

        public string KodTowaru { get; set; }
        public decimal ilosc { get; set; }
        public decimal iloscPrezentowane { get; set; }
        public string jmPrezentowana { get; set; }
        internal bool usuniety { get; private set; }

        /// <summary>Towar elementu (karta wczytana po kodzie).</summary>
        public CTowar towar
        {
            get
            {
                var tw = new CTowar(factory);
                tw.Load(KodTowaru);
                return tw;
            }
        }

        public int Delete() { usuniety = true; return 0; }

        internal CZestKompTw Kopia() => (CZestKompTw)MemberwiseClone();
    }
}
