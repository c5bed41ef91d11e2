using System;

namespace PrilaDex.WebAPI.Module.Common.Exceptions
{
    /// <summary>
    /// Stawka VAT pozycji niezgodna z procedurą SME.
    /// </summary>
    public class SmeProcedureVatRateException : Exception
    {
        public SmeProcedureVatRateException(string typeCode) : base($"Dokument typu [{typeCode}] wystawiany w procedurze SME może zawierać wyłącznie pozycje ze stawką VAT zwolnioną.") { }
    }
}
