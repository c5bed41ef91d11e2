/*
 * Holds one dimension definition, with the dictionary elements used by dictionary-type dimensions.
 * Elements is created along with the object and compares keys ignoring case, so "A1" and "a1" are
 * the same key and adding both with Add throws.
 */
using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.DAL;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Definicja wymiaru (klasyfikacji).
    /// </summary>
    public partial class DimensionClassificationModel : IReadModel
    {
        public int Oid { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        /// <summary>Elementy słownika wymiaru słownikowego (kod elementu -> wartość).</summary>
        public Dictionary<string, string> Elements { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
