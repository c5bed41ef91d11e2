/*
 * Mutable data holder for one module and functionality's licence state, with no logic of its own.
 */
using System;

namespace PrilaDex.WebAPI.Core.OnlineLicencing.Models
{
    /// <summary>
    /// Stan licencji modułu: limity z licencji i liczba zajętych blokad.
    /// </summary>
    public class LicenceStatus
    {
        public string ModuleCode { get; set; }
        public string FunctionalityCode { get; set; }
        public string LicenceNumber { get; set; }
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// The limits are nullable and may be absent, while UseLimitCount and SessionLimitCount are
        /// plain ints that default to zero.
        /// </summary>
        public int? UseLimit { get; set; }
        public int? SessionLimit { get; set; }
        public int UseLimitCount { get; set; }
        public int SessionLimitCount { get; set; }
        public bool IsMulticompany { get; set; }
    }
}
