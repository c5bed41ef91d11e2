// Stand-in for the ERP "Handel" COM object CRodzajeTw (product kinds) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Słownik rodzajów towarów.
    /// </summary>
    public partial class CRodzajeTw
    {
        private readonly CHFactory factory;

        public CRodzajeTw(CHFactory factory) { this.factory = factory; }

        public CRodzaje Give(int id) => factory.RodzajeTw.FirstOrDefault(x => x.id == id);
        public CRodzaje Give(string kod) => factory.RodzajeTw.FirstOrDefault(x => string.Equals(x.kod, kod, StringComparison.OrdinalIgnoreCase));
        public CRodzaje GiveDefault() => factory.RodzajeTw.FirstOrDefault(x => x.domyslny);
    }
}
