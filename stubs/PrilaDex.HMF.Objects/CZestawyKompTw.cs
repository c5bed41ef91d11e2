// Stand-in for the ERP "Handel" COM object CZestawyKompTw (elements of a product set) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Elementy kompletu towaru.
    /// </summary>
    public partial class CZestawyKompTw : IEnumerable<CZestKompTw>
    {
        private readonly CHFactory factory;
        private List<CZestKompTw> elementy = new List<CZestKompTw>();

        public CZestawyKompTw(CHFactory factory) { this.factory = factory; }

        public int Count => elementy.Count(x => !x.usuniety);

        public bool Exist(string kodTowaru) => elementy.Any(x => !x.usuniety && string.Equals(x.KodTowaru, kodTowaru, StringComparison.OrdinalIgnoreCase));

        public CZestKompTw AddNew()
        {
            var element = new CZestKompTw(factory);
            elementy.Add(element);
            return element;
        }

        internal CZestawyKompTw Kopia()
        {
            var kopia = new CZestawyKompTw(factory);
            kopia.elementy = elementy.Where(x => !x.usuniety).Select(x => x.Kopia()).ToList();
            return kopia;
        }

        public IEnumerator<CZestKompTw> GetEnumerator() => elementy.Where(x => !x.usuniety).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
