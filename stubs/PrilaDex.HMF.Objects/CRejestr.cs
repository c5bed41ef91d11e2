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
        public CRejestr() { }

        public CRejestr(CHFactory factory, int id) : this(factory.Rejestry.FirstOrDefault(x => x.id == id)) { }

        public CRejestr(CHFactory factory, string code) : this(factory.Rejestry.FirstOrDefault(x => string.Equals(x.kod, code, StringComparison.OrdinalIgnoreCase))) { }

        private CRejestr(CRejestr rejestr)
        {
            id = rejestr?.id ?? 0;
            kod = rejestr?.kod;
        }

        public int id { get; set; }
        public string kod { get; set; }
    }
}
