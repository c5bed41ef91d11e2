// Stand-in for the ERP "Handel" COM object CKursy (currency rates) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Tabela kursów walut.
    /// </summary>
    public partial class CKursy
    {
        private readonly CHFactory factory;

        public CKursy(CHFactory factory) { this.factory = factory; }

        /// <summary>Kurs waluty z podanego dnia lub null, gdy go nie ma.</summary>
        public CKurs Give(DateTime data, string waluta, CXKursParams._xTypyKursu typ) =>
            factory.Kursy.FirstOrDefault(x => x.data.Date == data.Date && x.typ == typ && string.Equals(x.waluta, waluta, StringComparison.OrdinalIgnoreCase));
    }
}
