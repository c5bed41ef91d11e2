// Stand-in for the ERP "Handel" COM object CXKursParams (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Parametry kursów walut.
    /// </summary>
    public partial class CXKursParams
    {
        /// <summary>Rodzaj kursu.</summary>
        public enum _xTypyKursu { xKT_Sprzedazy = 0, xKT_Zakupu = 1, xKT_Sredni = 2, kxtKursSredni = xKT_Sredni, kkVatEU = 3 }
    }
}
