namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Wymiar pozycji dokumentu
    /// </summary>
    public class PositionDimension : Dimension
    {
        public int PositionId { get; set; }
    }
}
