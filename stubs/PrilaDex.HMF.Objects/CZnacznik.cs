// Stand-in for the ERP "Handel" COM object CZnacznik (marker) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Znacznik.
    /// </summary>
    public partial class CZnacznik
    {
        public short wartosc { get; set; }
    }
}
