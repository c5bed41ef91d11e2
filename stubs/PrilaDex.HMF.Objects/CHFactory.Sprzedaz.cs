// Stand-in for the ERP "Handel" COM object CHFactory (sale dictionaries: payment forms, payment registries, settlements) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    public partial class CHFactory
    {
        /// <summary>Formy płatności.</summary>
        public List<CFormaPl> FormyPl { get; } = new List<CFormaPl>
        {
            new CFormaPl { id = 1, nazwa = "gotówka", termin = 0 }, new CFormaPl { id = 2, nazwa = "przelew", termin = 14 }
        };
        /// <summary>Rejestry płatności (kasy, rachunki).</summary>
        public List<CRejestr> Rejestry { get; } = new List<CRejestr> { new CRejestr { id = 1, kod = "KASA" } };
        /// <summary>Dokumenty płatności (id -> dokument).</summary>
        public Dictionary<int, CDokumentPn> DokumentyPn { get; } = new Dictionary<int, CDokumentPn>();
    }
}
