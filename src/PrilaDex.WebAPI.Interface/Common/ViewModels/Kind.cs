/*
 * Kind data whose Id is nullable, so an instance may carry only Code and Name.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Rodzaj.
    /// </summary>
    public class Kind
    {
        public int? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
