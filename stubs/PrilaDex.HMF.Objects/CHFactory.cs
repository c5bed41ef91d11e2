// Stand-in for the ERP "Handel" COM factory (session object) of PrilaDex.HMF.Objects; the ERP program itself is not here.
using System;
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Fabryka obiektów programu Handel: sesja zalogowanego operatora i lista komunikatów ostatniej operacji.
    /// </summary>
    public partial class CHFactory : IDisposable
    {
        private readonly Dictionary<string, object> obiekty = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public CHFactory()
        {
            Komunikaty = new CKomunikaty();
        }

        /// <summary>Komunikaty (błędy, ostrzeżenia) zgłoszone przez ostatnie operacje.</summary>
        public CKomunikaty Komunikaty { get; private set; }

        public string serwer { get; private set; }
        public string baza { get; private set; }
        public string firma { get; private set; }
        public string uzytkownik { get; private set; }
        public bool zalogowany { get; private set; }

        /// <summary>
        /// Logowanie operatora do firmy programu Handel. Zwraca 0 gdy się powiodło.
        /// </summary>
        public int Zaloguj(string serwer, string baza, string uzytkownik, string haslo)
        {
            ClearAndEmptyKomunikaty();
            if (string.IsNullOrEmpty(uzytkownik))
            {
                Komunikaty.Dodaj(1, 1, "Nie podano nazwy użytkownika programu Handel.");
                return 1;
            }

            this.serwer = serwer;
            this.baza = baza;
            this.firma = baza;
            this.uzytkownik = uzytkownik;
            zalogowany = true;
            return 0;
        }

        /// <summary>Wylogowanie operatora.</summary>
        public void Wyloguj()
        {
            zalogowany = false;
            obiekty.Clear();
        }

        /// <summary>Czyści listę komunikatów.</summary>
        public void ClearAndEmptyKomunikaty()
        {
            Komunikaty.Clear();
        }

        /// <summary>Zwraca obiekt biznesowy o podanej nazwie (np. "BIntegracjaFK") lub null gdy nie istnieje.</summary>
        public object GetObject(string name)
        {
            return name != null && obiekty.TryGetValue(name, out var result) ? result : null;
        }

        public void Dispose()
        {
            Wyloguj();
        }
    }
}
