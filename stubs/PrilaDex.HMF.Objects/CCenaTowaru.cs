// Stand-in for the ERP "Handel" COM object CCenaTowaru (PrilaDex.HMF.Objects); the ERP program itself is not here.
using System;

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Cena towaru (bazowa, zakupu, sprzedaży).
    /// </summary>
    public partial class CCenaTowaru
    {
        public string nazwa { get; set; }
        public decimal cena { get; set; }
        public decimal marza { get; set; }
        public decimal narzut { get; set; }
        public string waluta { get; set; } = string.Empty;
        public DateTime data { get; set; }
        public int typCeny { get; set; }
        public bool powiazanieCeny { get; set; }
        public int typParam { get; set; }

        public int UstawCene(decimal value) { cena = value; return 0; }
        public int UstawWalute(string value) { waluta = value ?? string.Empty; return 0; }
        public int UstawDate(DateTime value) { data = value; return 0; }
        public int UstawPowiazanieCeny(bool value) { powiazanieCeny = value; return 0; }
        public int UstawTypParametru(CHandelForte._xTypParamCeny value) { typParam = (int)value; return 0; }

        /// <summary>Ustawia marżę albo narzut, zależnie od typu parametru ceny.</summary>
        public int UstawParametr(decimal value)
        {
            if (typParam == (int)CHandelForte._xTypParamCeny.marza)
                marza = value;
            else
                narzut = value;
            return 0;
        }

        internal CCenaTowaru Kopia() => (CCenaTowaru)MemberwiseClone();
    }
}
