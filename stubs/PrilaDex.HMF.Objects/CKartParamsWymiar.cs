// Stand-in for the ERP "Handel" COM object CKartParamsWymiar (dimension filter parameter) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Parametr filtra po wymiarze (klasyfikacji).
    /// </summary>
    public partial class CKartParamsWymiar
    {
        public int idDefinicji { get; set; }
        /// <summary>Typ wymiaru: 1 = słownikowy.</summary>
        public int typId { get; set; }
        public bool czySzukac { get; set; }
        public string wartosc { get; set; }
    }
}
