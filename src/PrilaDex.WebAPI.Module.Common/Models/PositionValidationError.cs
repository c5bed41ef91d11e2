namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Pozycja dokumentu wskazująca nieistniejący towar.
    /// </summary>
    public class PositionValidationError
    {
        public int Index { get; set; }
        public string Code { get; set; }
    }
}
