/*
 * Holds one catalog row; ParentOid is nullable, so a catalog may have no parent.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Katalog towarów.
    /// </summary>
    public partial class CatalogModel : IReadModel
    {
        public int Oid { get; set; }
        public int? ParentOid { get; set; }
        public string Name { get; set; }
    }
}
