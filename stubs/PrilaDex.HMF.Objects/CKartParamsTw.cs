// Stand-in for the ERP "Handel" COM object CKartParamsTw (product card filter parameters) (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System.Collections.Generic;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Parametry filtra kartoteki towarów; pola "czy...Na" oznaczają zakres od-do.
    /// </summary>
    public partial class CKartParamsTw
    {
        public string kodNa { get; set; }
        public string kodDo { get; set; }
        public bool czyKodNa { get; set; }
        public string nazwa { get; set; }
        public string nazwaDo { get; set; }
        public bool czyNazwaNa { get; set; }
        public string kodPaskowy { get; set; }
        public string kodPaskowyDo { get; set; }
        public bool czyKodPaskowyNa { get; set; }
        public string PCN { get; set; }
        public string PCNDo { get; set; }
        public bool czyPCNNa { get; set; }
        public string nazwaFiskal { get; set; }
        public string nazwaFiskalDo { get; set; }
        public bool czyNazwaFiskalNa { get; set; }
        public CZnacznik znacznik { get; set; }
        public CZnacznik znacznikDo { get; set; }
        public bool czyZnacznikNa { get; set; }
        public bool? aktywny { get; set; }
        /// <summary>Wartości wymiarów (klasyfikacji) do wyszukania.</summary>
        public List<CKartParamsWymiar> wartosciWymiarow { get; set; } = new List<CKartParamsWymiar>();
    }
}
