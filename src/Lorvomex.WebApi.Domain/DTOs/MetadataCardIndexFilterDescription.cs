/*
 * Describes the filters a card index offers: its name, the operators usable across it, and a
 * filter description for each column.
 */
using System.Collections.Generic;

namespace Lorvomex.WebApi.Domain.DTOs
{
    public class MetadataCardIndexFilterDescription
    {
        public string Name { get; set; }
        public IEnumerable<string> GlobalOperators { get; set; }
        public IEnumerable<MetadataColumnFilterDescription> Columns { get; set; }
    }
}
