// Stand-in for the ERP "Handel" COM object CDokumentSp (sale document) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Globalization;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Dokument sprzedaży wczytany z programu Handel.
    /// </summary>
    public partial class CDokumentSp
    {
        private readonly CHFactory factory;
        private CIORec dokument;

        public CDokumentSp(CHFactory factory) { this.factory = factory; }

        public int Id { get; private set; }

        /// <summary>Wczytuje dokument. Zwraca 0 (Id = 0, gdy dokumentu nie ma).</summary>
        public int Load(int id)
        {
            factory.Dokumenty.TryGetValue(Tuple.Create("BDokumentSp", id), out dokument);
            Id = dokument == null ? 0 : id;
            return 0;
        }

        /// <summary>Nowy dokument płatności rozliczający dokument (kwota: wartość pozycji), null gdy dokument rozliczony.</summary>
        public CDokumentPn GetRozrachunek()
        {
            if (dokument == null || factory.DokumentyPn.Values.Any(x => x.RozliczeniaPn.Any(r => r.idSecDkHandl == Id)))
                return null;
            double kwota = dokument.Sekcje.Where(x => x.NazwaSekcji == "Pozycja dokumentu")
                .Select(x => x.Pola.TryGetValue("wartosc", out var w) && double.TryParse(w, NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0d).Sum();
            var pn = new CDokumentPn(factory) { Kwota = kwota };
            pn.RozliczeniaPn.Add(new CRozliczeniePn { idSecDkHandl = Id, wartosc = kwota, data = DateTime.Now });
            return pn;
        }
    }
}
