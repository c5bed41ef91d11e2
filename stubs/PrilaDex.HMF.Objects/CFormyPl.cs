// Stand-in for the ERP "Handel" COM object CFormyPl (payment forms) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Formy płatności.
    /// </summary>
    public partial class CFormyPl
    {
        private readonly CHFactory factory;

        public CFormyPl(CHFactory factory) { this.factory = factory; }

        /// <summary>Wczytuje formy płatności. Zwraca 0 gdy się powiodło.</summary>
        public int Load() => 0;

        public CFormaPl Give(int id) => factory.FormyPl.FirstOrDefault(x => x.id == id);
    }
}
