namespace PrilaDex.WebAPI.Interface.Products.ViewModels
{
    /// <summary>
    /// Ustawienia integracji z programem FK.
    /// </summary>
    public class ProductFK
    {
        public string IdFK { get; set; }
        public string ParameterFK { get; set; }
    }
}
