// Stand-in for the ERP "Handel" COM object CKurs (currency rate) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Kurs waluty z dnia.
    /// </summary>
    public partial class CKurs
    {
        public DateTime data { get; set; }
        public string waluta { get; set; }
        public CXKursParams._xTypyKursu typ { get; set; }
        public double kurs { get; set; }
    }
}
