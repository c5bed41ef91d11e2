namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Wynik fiskalizacji dokumentu
    /// </summary>
    public class FiscalizationResult
    {
    }
}
