/*
 * Describes one filterable column: its name, its type as text, and the names of its allowed
 * operators.
 */
using System.Collections.Generic;

namespace Lorvomex.WebApi.Domain.DTOs
{
    public class MetadataColumnFilterDescription
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public IEnumerable<string> Operators { get; set; }
    }
}
