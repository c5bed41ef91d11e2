// Stand-in for the ERP "Handel" COM object CStawkaVAT (type and value used by document import) (PrilaDex.HMF.Objects); the ERP program itself is not here.
namespace PrilaDex.HMF.Objects
{
    public partial class CStawkaVAT
    {
        /// <summary>Typ stawki: 0 - procentowa, 1 - zwolniona ("zw"), 2 - nie podlega ("NP").</summary>
        public int typ => kod == "zw" ? 1 : kod == "NP" ? 2 : 0;

        /// <summary>Wartość stawki w procentach.</summary>
        public decimal wartosc => stawka;
    }
}
