// Stand-in for the ERP "Handel" COM object CDokumentPn (payment document) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Dokument płatności (KP/BP) z rozliczeniami dokumentów handlowych.
    /// </summary>
    public partial class CDokumentPn
    {
        private readonly CHFactory factory;

        public CDokumentPn(CHFactory factory) { this.factory = factory; }

        public int id { get; private set; }
        public double Kwota { get; set; }
        public List<CRozliczeniePn> RozliczeniaPn { get; } = new List<CRozliczeniePn>();

        /// <summary>Otwiera dokument do edycji. Zwraca 0.</summary>
        public int Edit() => 0;

        /// <summary>Zapisuje dokument. Zwraca 0 gdy się powiodło.</summary>
        public int Save()
        {
            if (Kwota <= 0)
            {
                factory.Komunikaty.Dodaj(1, 3005, "Kwota dokumentu płatności musi być większa od zera.");
                return 1;
            }
            id = factory.DokumentyPn.Keys.DefaultIfEmpty().Max() + 1;
            factory.DokumentyPn[id] = this;
            return 0;
        }
    }

    /// <summary>
    /// Rozliczenie dokumentu handlowego w dokumencie płatności.
    /// </summary>
    public partial class CRozliczeniePn
    {
        public int idSecDkHandl { get; set; }
        public double wartosc { get; set; }
        public DateTime data { get; set; }
    }
}
