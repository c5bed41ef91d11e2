/*
 * Marker data holding a non-nullable integer Id and a Name.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Znacznik.
    /// </summary>
    public class Marker
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
