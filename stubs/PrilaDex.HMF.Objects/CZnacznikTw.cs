// Stand-in for the ERP "Handel" COM object CZnacznikTw (product markers) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Znaczniki towarów.
    /// </summary>
    public partial class CZnacznikTw
    {
        private readonly CHFactory factory;

        public CZnacznikTw(CHFactory factory) { this.factory = factory; }

        /// <summary>Zwraca znacznik o podanej wartości lub null.</summary>
        public CZnacznik Give(short wartosc) => wartosc >= 0 && wartosc < factory.LiczbaZnacznikow ? new CZnacznik { wartosc = wartosc } : null;
    }
}
