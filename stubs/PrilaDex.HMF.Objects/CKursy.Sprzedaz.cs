// Stand-in for the ERP "Handel" COM object CKursy (setting a rate) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;

namespace PrilaDex.HMF.Objects
{
    public partial class CKursy
    {
        /// <summary>Zapisuje kurs waluty z podanego dnia.</summary>
        public void UstawKurs(DateTime data, string waluta, CXKursParams._xTypyKursu typ, double kurs)
        {
            factory.Kursy.RemoveAll(x => x.data.Date == data.Date && x.typ == typ && string.Equals(x.waluta, waluta, StringComparison.OrdinalIgnoreCase));
            factory.Kursy.Add(new CKurs { data = data.Date, waluta = waluta, typ = typ, kurs = kurs });
        }
    }
}
