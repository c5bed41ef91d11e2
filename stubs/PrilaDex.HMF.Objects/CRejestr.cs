// Stand-in for the ERP "Handel" COM object CRejestr (payment registry) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Rejestr płatności, wczytany po id albo kodzie (id 0, gdy nie istnieje).
    /// </summary>
    public partial class CRejestr
    {
        internal CRejestr() { }

        /// <summary>Wczytuje rejestr po id (gdy &gt; 0), inaczej po kodzie.</summary>
        public CRejestr(CHFactory factory, int id = 0, string code = null)
            : this(id > 0 ? factory.Rejestry.FirstOrDefault(x => x.id == id) : factory.Rejestry.FirstOrDefault(x => string.Equals(x.kod, code, StringComparison.OrdinalIgnoreCase))) { }

        private CRejestr(CRejestr rejestr)
        {
            id = rejestr?.id ?? 0;
            kod = rejestr?.kod;
        }

        public int id { get; set; }
        public string kod { get; set; }
    }
}
