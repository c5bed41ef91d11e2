/*
 * Read model for a marker record, holding only its numeric identifier and name.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Znacznik.
    /// </summary>
    public partial class MarkerModel : IReadModel
    {
        public int Oid { get; set; }
        public string Name { get; set; }
    }
}
