// Stand-in for the ERP "Handel" COM object CFormaPl (payment form) (PrilaDex.HMF.Objects); the ERP program itself is not here.
namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Forma płatności (termin w dniach).
    /// </summary>
    public partial class CFormaPl
    {
        public int id { get; set; }
        public int klient { get; set; }
        public int termin { get; set; }
        public string nazwa { get; set; }
    }
}
