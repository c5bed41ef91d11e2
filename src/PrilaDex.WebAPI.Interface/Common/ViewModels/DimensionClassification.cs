/*
 * Data holder describing a dimension definition by identifier, code, name and numeric type,
 * without any value.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Definicja wymiaru (klasyfikacji).
    /// </summary>
    public class DimensionClassification
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
    }
}
