/*
 * Holds one dimension value of an object; GetDimensionValue returns DictionaryValue when it is
 * non-empty and Value otherwise.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Wartość wymiaru (klasyfikacji) obiektu.
    /// </summary>
    public partial class DimensionModel : IReadModel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string Value { get; set; }
        public string DictionaryValue { get; set; }
    }
}
