// Stand-in for the ERP "Handel" COM object CTw (product list filtered by card parameters) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Lista towarów spełniających parametry filtra kartoteki.
    /// </summary>
    public partial class CTw : IEnumerable<CTwSmall>
    {
        private readonly CHFactory factory;
        private List<CTwSmall> lista = new List<CTwSmall>();

        public CTw(CHFactory factory) { this.factory = factory; }

        public int Count => lista.Count;

        public int Load(CKartParamsTw p)
        {
            if (p == null) return 1;
            lista = factory.Towary.Values
                .Where(t => pasuje(t.kod, p.kodNa, p.kodDo, p.czyKodNa) && pasuje(t.nazwa, p.nazwa, p.nazwaDo, p.czyNazwaNa)
                    && pasuje(t.kodPaskowy, p.kodPaskowy, p.kodPaskowyDo, p.czyKodPaskowyNa) && pasuje(t.PCN, p.PCN, p.PCNDo, p.czyPCNNa)
                    && pasuje(t.nazwaFiskal, p.nazwaFiskal, p.nazwaFiskalDo, p.czyNazwaFiskalNa)
                    && (p.znacznik == null || (p.czyZnacznikNa ? t.znacznik >= p.znacznik.wartosc && (p.znacznikDo == null || t.znacznik <= p.znacznikDo.wartosc) : t.znacznik == p.znacznik.wartosc))
                    && (p.aktywny == null || t.aktywny == p.aktywny)
                    && p.wartosciWymiarow.Where(w => w.czySzukac).All(w => pasuje(t.wymiary.TryGetValue(w.idDefinicji, out var v) ? v : null, w.wartosc, null, false)))
                .Select(t => new CTwSmall { id = t.id, kod = t.kod })
                .ToList();
            return 0;
        }

        /// <summary>Zakres od-do (gdy <paramref name="zakres"/>) albo wartość początkowa.</summary>
        private static bool pasuje(string wartosc, string od, string doWart, bool zakres)
        {
            wartosc = wartosc ?? string.Empty;
            if (zakres)
                return (string.IsNullOrEmpty(od) || string.Compare(wartosc, od, StringComparison.OrdinalIgnoreCase) >= 0)
                    && (string.IsNullOrEmpty(doWart) || string.Compare(wartosc, doWart, StringComparison.OrdinalIgnoreCase) <= 0);
            return string.IsNullOrEmpty(od) || wartosc.StartsWith(od, StringComparison.OrdinalIgnoreCase);
        }

        public IEnumerator<CTwSmall> GetEnumerator() => lista.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
