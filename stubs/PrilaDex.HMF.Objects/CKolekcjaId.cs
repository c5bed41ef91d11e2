// Stand-in for the COM collection of created objects returned by the ERP "Handel" functions (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Kolekcja identyfikatorów utworzonych obiektów (indeksowana od 1, jak kolekcje COM).
    /// </summary>
    public partial class CKolekcjaId
    {
        private readonly List<CObiektId> items = new List<CObiektId>();

        public int Count() => items.Count;

        public CObiektId item(int index) => items[index - 1];

        internal void Dodaj(int id) => items.Add(new CObiektId { id = id });
    }

    /// <summary>
    /// Element kolekcji identyfikatorów.
    /// </summary>
    public partial class CObiektId
    {
        public int id { get; set; }
    }
}
