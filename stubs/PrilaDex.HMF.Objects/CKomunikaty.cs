// Stand-in for the ERP "Handel" COM message list (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System.Collections;
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>Lista komunikatów fabryki programu Handel.</summary>
    public partial class CKomunikaty : IEnumerable<CKomunikat>
    {
        private readonly List<CKomunikat> items = new List<CKomunikat>();

        public int Count => items.Count;

        public CKomunikat this[int index] => items[index];

        public void Dodaj(int status, int id, string tresc)
        {
            items.Add(new CKomunikat { status = status, id = id, tresc = tresc });
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<CKomunikat> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
