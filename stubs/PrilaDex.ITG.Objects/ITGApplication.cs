// Stand-in for the ERP "Finanse i Księgowość" ITG COM application object (PrilaDex.ITG.Objects); the ERP program itself is not here.
using System;

namespace PrilaDex.ITG.Objects
{
    /// <summary>
    /// Aplikacja ITG programu Finanse i Księgowość: sesja zalogowanego użytkownika w firmie.
    /// </summary>
    public partial class ITGApplication : IDisposable
    {
        public string firma { get; private set; }

        /// <summary>Ostatni błąd logowania.</summary>
        public string blad { get; private set; }

        /// <summary>Logowanie użytkownika do firmy. Zwraca 0 gdy się powiodło.</summary>
        public int Zaloguj(string serwer, string baza, string uzytkownik, string haslo)
        {
            if (string.IsNullOrEmpty(uzytkownik))
            {
                blad = "Nie podano nazwy użytkownika programu Finanse i Księgowość.";
                return 1;
            }

            this.firma = baza;
            blad = null;
            return 0;
        }

        public void Wyloguj()
        {
        }

        public void Dispose()
        {
            Wyloguj();
        }
    }
}
