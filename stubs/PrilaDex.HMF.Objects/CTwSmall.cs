// Stand-in for the ERP "Handel" COM object CTwSmall (product list element) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Element listy towarów.
    /// </summary>
    public partial class CTwSmall
    {
        public int id { get; set; }
        public string kod { get; set; }
    }
}
