/*
 * Data holder for a catalog node; the nullable Id and ParentId may be left unset.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Katalog.
    /// </summary>
    public class Catalog
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public int? ParentId { get; set; }
    }
}
