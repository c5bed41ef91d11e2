// Stand-in for the ERP "Handel" COM object CFunkcja (document functions) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Funkcje programu Handel operujące na dokumentach (import, usuwanie).
    /// </summary>
    public partial class CFunkcja : IDisposable
    {
        private readonly CHFactory factory;

        public CFunkcja(CHFactory factory) { this.factory = factory; }

        /// <summary>Importuje zamówienie odbiorcy (ZO) do bufora. Zwraca id dokumentu (&gt; 0) albo kod błędu (&lt;= 0).</summary>
        public int ImportZO(CIORec rec)
        {
            if (rec == null) return -1;
            foreach (var pozycja in rec.Sekcje.Where(x => x.NazwaSekcji == "Pozycja dokumentu"))
            {
                pozycja.Pola.TryGetValue("kod", out var kod);
                if (!factory.Towary.Values.Any(t => string.Equals(t.kod, kod, StringComparison.OrdinalIgnoreCase)))
                {
                    factory.Komunikaty.Dodaj(1, 3001, $"Nie odnaleziono towaru o kodzie '{kod}'.");
                    return -1;
                }
            }
            int id = factory.Dokumenty.Keys.Where(x => x.Item1 == "BDokumentZo").Select(x => x.Item2).DefaultIfEmpty().Max() + 1;
            factory.Dokumenty[Tuple.Create("BDokumentZo", id)] = rec.Kopia();
            return id;
        }

        /// <summary>Usuwa obiekt (dokument) o podanej nazwie i id. Zwraca 0 gdy usunięto.</summary>
        public int UsunObiekt(string nazwaObiektu, int id)
        {
            if (factory.Dokumenty.Remove(Tuple.Create(nazwaObiektu, id))) return 0;
            factory.Komunikaty.Dodaj(1, 3002, $"Obiekt {nazwaObiektu} o id {id} nie istnieje.");
            return 771;
        }

        public void Dispose() { }
    }
}
