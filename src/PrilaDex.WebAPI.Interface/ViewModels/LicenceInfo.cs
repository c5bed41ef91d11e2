using System;

namespace PrilaDex.WebAPI.Interface.ViewModels
{
    /// <summary>
    /// Informacja o jednej pozycji licencji (moduł, cecha i jej wartość).
    /// </summary>
    public class LicenceInfo
    {
        /// <summary>Kod modułu licencji (WAH, WAF).</summary>
        public string Module { get; set; }

        /// <summary>Nazwa cechy licencji (np. Sessions, Main).</summary>
        public string Feature { get; set; }

        public int ValueInt { get; set; }

        public decimal ValueDecimal { get; set; }

        public bool ValueBool { get; set; }

        public string ValueString { get; set; }

        public DateTime? ValueDateTime { get; set; }

        public object ValueObject { get; set; }
    }
}
