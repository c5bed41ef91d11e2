/*
 * Data holder for one dimension of an object: its code, name, numeric type and value, plus a
 * separate dictionary value.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Wymiar (klasyfikacja) obiektu.
    /// </summary>
    public class Dimension
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string Value { get; set; }
        public string DictionaryValue { get; set; }
    }
}
