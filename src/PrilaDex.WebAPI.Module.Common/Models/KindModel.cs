/*
 * Read model for a kind record, with its numeric identifier, code and display name.
 */
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Rodzaj.
    /// </summary>
    public partial class KindModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
