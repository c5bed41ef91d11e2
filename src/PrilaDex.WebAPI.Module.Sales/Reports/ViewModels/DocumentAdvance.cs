/*
 * Carries one linked advance for a document printout: its ordinal, code, date and value, with no
 * logic.
 */
using System;

namespace PrilaDex.WebAPI.Module.Sales.Reports.ViewModels
{
    public class DocumentAdvance
    {
        public int No { get; set; }
        public string Code { get; set; }
        public DateTime Date { get; set; }
        public decimal Value { get; set; }        
    }
}
