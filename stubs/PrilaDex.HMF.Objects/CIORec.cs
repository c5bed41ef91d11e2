// Stand-in for the ERP "Handel" COM object CIORec (import record) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Rekord importu dokumentu: pola nagłówka i sekcje (np. pozycje dokumentu).
    /// </summary>
    public partial class CIORec
    {
        private CIORec sekcja;

        public string NazwaSekcji { get; private set; }
        public Dictionary<string, string> Pola { get; private set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<CIORec> Sekcje { get; private set; } = new List<CIORec>();

        public void Clear()
        {
            Pola = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Sekcje = new List<CIORec>();
            sekcja = null;
        }

        public void SetField(string nazwa, string wartosc)
        {
            (sekcja ?? this).Pola[nazwa] = wartosc;
        }

        public void BeginSection(string nazwa)
        {
            sekcja = new CIORec { NazwaSekcji = nazwa };
            Sekcje.Add(sekcja);
        }

        public void EndSection()
        {
            sekcja = null;
        }

        internal CIORec Kopia() => new CIORec { NazwaSekcji = NazwaSekcji, Pola = new Dictionary<string, string>(Pola, StringComparer.OrdinalIgnoreCase), Sekcje = Sekcje.Select(x => x.Kopia()).ToList() };
    }
}
