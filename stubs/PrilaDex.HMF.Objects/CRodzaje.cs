// Stand-in for the ERP "Handel" COM object CRodzaje (kind) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Rodzaj (towaru).
    /// </summary>
    public partial class CRodzaje
    {
        public int id { get; set; }
        public string kod { get; set; }
        public string nazwa { get; set; }
        public bool domyslny { get; set; }
    }
}
