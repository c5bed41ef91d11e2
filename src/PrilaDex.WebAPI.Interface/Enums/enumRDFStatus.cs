namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Status rozliczenia dokumentu w rejestrze dostaw (RDF)
    /// </summary>
    public enum enumRDFStatus
    {
        rdfNONE = 0,
        rdfPARTIAL = 1,
        rdfDONE = 2
    }
}
