// Stand-in for the ERP "Handel" COM object CStawkiVAT (VAT rates) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Słownik stawek VAT.
    /// </summary>
    public partial class CStawkiVAT
    {
        private readonly CHFactory factory;

        public CStawkiVAT(CHFactory factory) { this.factory = factory; }

        public CStawkaVAT Give(int id) => factory.StawkiVAT.FirstOrDefault(x => x.id == id);
        public CStawkaVAT Give(string kod) => factory.StawkiVAT.FirstOrDefault(x => string.Equals(x.kod, kod, StringComparison.OrdinalIgnoreCase));
    }
}
