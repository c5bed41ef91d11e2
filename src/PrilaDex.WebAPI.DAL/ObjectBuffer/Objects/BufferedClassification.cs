using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.ObjectBuffer.Objects
{
    /// <summary>
    /// Klasyfikacja (wymiar) przechowywana w buforze klasyfikacji: kod, nazwa, typ i dopuszczalne wartości słownikowe.
    /// </summary>
    public class BufferedClassification
    {
        public int Oid { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        /// <summary>Elementy słownika: kod elementu -> wartość (dla klasyfikacji słownikowych; puste dla pozostałych).</summary>
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
