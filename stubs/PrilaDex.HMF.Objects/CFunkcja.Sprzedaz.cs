// Stand-in for the ERP "Handel" COM object CFunkcja (sale document functions) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Linq;
using PrilaDex.WebAPI.Base.Enums;

namespace PrilaDex.HMF.Objects
{
    public partial class CFunkcja
    {
        private const string BuforSp = "BDokumentSp";

        /// <summary>Importuje dokument sprzedaży (lub korektę) do bufora. Zwraca id dokumentu (&gt; 0) albo kod błędu (&lt;= 0).</summary>
        public int ImportSP(CIORec rec)
        {
            if (rec == null) return -1;
            foreach (var pozycja in rec.Sekcje.Where(x => x.NazwaSekcji == "Pozycja dokumentu"))
            {
                if (pozycja.Pola.TryGetValue("kod", out var kod) && !factory.Towary.Values.Any(t => string.Equals(t.kod, kod, StringComparison.OrdinalIgnoreCase)))
                {
                    factory.Komunikaty.Dodaj(1, 3001, $"Nie odnaleziono towaru o kodzie '{kod}'.");
                    return -1;
                }
            }
            int id = noweId();
            factory.Dokumenty[Tuple.Create(BuforSp, id)] = rec.Kopia();
            return id;
        }

        /// <summary>Wystawia dokument z bufora. Zwraca id dokumentu (&gt; 0) albo kod błędu (&lt;= 0).</summary>
        public int WystawDokument(int id, int typBazowy, bool debug, bool drukuj, IssueInvoiceKind rodzajFaktury)
        {
            if (!factory.Dokumenty.TryGetValue(Tuple.Create(BuforSp, id), out var rec))
            {
                factory.Komunikaty.Dodaj(1, 3003, $"Dokument o id {id} nie znajduje się w buforze.");
                return -1;
            }
            rec.SetField("bufor", "0");
            rec.SetField("rodzajFaktury", ((int)rodzajFaktury).ToString());
            return id;
        }

        /// <summary>Tworzy dokument magazynowy (WZ) do dokumentu sprzedaży. Zwraca 0; id utworzonych dokumentów w kolekcji <paramref name="dokumenty"/>.</summary>
        public int UtworzDokumentMg(int id, int typBazowy, bool debug, bool wystaw, bool drukuj, out object dokumenty)
        {
            return UtworzDokumentMg(id, typBazowy, debug, wystaw, drukuj, null, out dokumenty);
        }

        public int UtworzDokumentMg(int id, int typBazowy, bool debug, bool wystaw, bool drukuj, string magazyn, out object dokumenty)
        {
            var kolekcja = new CKolekcjaId();
            dokumenty = kolekcja;
            if (!istnieje(id))
            {
                factory.Komunikaty.Dodaj(1, 3004, $"Nie odnaleziono dokumentu sprzedaży o id {id}.");
                return 771;
            }
            var wz = new CIORec();
            wz.SetField("idDokHandl", id.ToString());
            if (!string.IsNullOrEmpty(magazyn)) wz.SetField("magazyn", magazyn);
            wz.SetField("bufor", wystaw ? "0" : "1");
            int idWz = noweId();
            factory.Dokumenty[Tuple.Create("DokumentMg", idWz)] = wz;
            kolekcja.Dodaj(idWz);
            return 0;
        }

        /// <summary>Tworzy korekty dokumentów magazynowych do korekty sprzedaży (dla dokumentów powiązanych z WZ). Zwraca 0; id korekt w kolekcji.</summary>
        public int UtworzKorektyMgDoHn(int id, int typBazowy, bool debug, bool wystaw, bool drukuj, out object korekty)
        {
            var kolekcja = new CKolekcjaId();
            korekty = kolekcja;
            if (!istnieje(id))
            {
                factory.Komunikaty.Dodaj(1, 3004, $"Nie odnaleziono dokumentu sprzedaży o id {id}.");
                return 771;
            }
            foreach (var wz in factory.Dokumenty.Where(x => x.Key.Item1 == "DokumentMg" && x.Value.Pola.TryGetValue("idDokHandl", out var d) && d == id.ToString()).ToList())
            {
                var korekta = new CIORec();
                korekta.SetField("idDokKoryg", wz.Key.Item2.ToString());
                korekta.SetField("bufor", wystaw ? "0" : "1");
                int idKorekty = noweId();
                factory.Dokumenty[Tuple.Create("DokumentMg", idKorekty)] = korekta;
                kolekcja.Dodaj(idKorekty);
            }
            return 0;
        }

        /// <summary>Wystawia fakturę zaliczkową do dokumentu (zamówienia). Zwraca id faktury (&gt; 0) albo kod błędu (&lt;= 0).</summary>
        public int Zaliczka(int id, bool ostatnia, double wartosc, bool wypelnijPozycje)
        {
            if (!istnieje(id))
            {
                factory.Komunikaty.Dodaj(1, 3004, $"Nie odnaleziono dokumentu o id {id}.");
                return -1;
            }
            var zaliczka = new CIORec();
            zaliczka.SetField("idDokZrodl", id.ToString());
            zaliczka.SetField("wartosc", wartosc.ToString(System.Globalization.CultureInfo.InvariantCulture));
            zaliczka.SetField("ostatnia", ostatnia ? "1" : "0");
            int idZaliczki = noweId();
            factory.Dokumenty[Tuple.Create(BuforSp, idZaliczki)] = zaliczka;
            return idZaliczki;
        }

        /// <summary>Zmienia dane dokumentu sprzedaży (pola id, kod: numer). Zwraca 0 gdy się powiodło.</summary>
        public int EditSP(CIORec rec)
        {
            if (rec == null || !rec.Pola.TryGetValue("id", out var idText) || !int.TryParse(idText, out var id) || !istnieje(id))
            {
                factory.Komunikaty.Dodaj(1, 3004, "Nie odnaleziono edytowanego dokumentu sprzedaży.");
                return 771;
            }
            var dokument = factory.Dokumenty.First(x => x.Key.Item1 == BuforSp && x.Key.Item2 == id).Value;
            foreach (var pole in rec.Pola.Where(x => x.Key != "id"))
                dokument.SetField(pole.Key, pole.Value);
            return 0;
        }

        private bool istnieje(int id) => factory.Dokumenty.ContainsKey(Tuple.Create(BuforSp, id));

        private int noweId() => factory.Dokumenty.Keys.Select(x => x.Item2).DefaultIfEmpty().Max() + 1;
    }
}
