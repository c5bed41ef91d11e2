// Stand-in for the ERP "Handel" COM object CIntegracjaFK (settings of the FK integration) (PrilaDex.HMF.Objects); the ERP program itself is not here.

namespace PrilaDex.HMF.Objects
{
    /// <summary>
    /// Ustawienia współpracy z programem FK, czytane z obiektu "BIntegracjaFK".
    /// </summary>
    public partial class CIntegracjaFK
    {
        public CIntegracjaFK(object xObject)
        {
            if (xObject is CIntegracjaFK ustawienia)
                trybWspolpracy = ustawienia.trybWspolpracy;
        }

        public CIntegracjaFK() { }

        /// <summary>Tryb współpracy z FK (1 i 4: kartoteki prowadzone w FK).</summary>
        public int trybWspolpracy { get; set; }
    }
}
