// Stand-in for the ERP "Handel" COM message (PrilaDex.HMF.Objects); the ERP program itself is not here.
namespace PrilaDex.HMF.Objects
{
    /// <summary>Komunikat programu Handel (status 1 = błąd).</summary>
    public partial class CKomunikat
    {
        public int status { get; set; }
        public int id { get; set; }
        public string tresc { get; set; }
    }
}
