namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Wartość wymiaru pozycji dokumentu.
    /// </summary>
    public class PositionDimensionModel : DimensionModel
    {
        public int PositionOid { get; set; }
    }
}
