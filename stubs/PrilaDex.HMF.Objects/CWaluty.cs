// Stand-in for the ERP "Handel" COM object CWaluty (currencies) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Słownik walut.
    /// </summary>
    public partial class CWaluty
    {
        private readonly CHFactory factory;

        public CWaluty(CHFactory factory) { this.factory = factory; }

        /// <summary>Zwraca kod waluty, gdy waluta istnieje, w przeciwnym razie null.</summary>
        public object Give(string kod) => factory.Waluty.FirstOrDefault(x => string.Equals(x, kod, StringComparison.OrdinalIgnoreCase));
    }
}
