// Stand-in for the ERP "Handel" COM object CStawkaVAT (VAT rate) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Stawka VAT.
    /// </summary>
    public partial class CStawkaVAT
    {
        public int id { get; set; }
        public string kod { get; set; }
        public decimal stawka { get; set; }
    }
}
