/*
 * Holds a guid, licence codes, a timestamp and a version together and compares them by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvomex.WebApi.Domain.DTOs
{
    public sealed class LicenceIdentity : IEquatable<LicenceIdentity>
    {
        public LicenceIdentity(Guid guid, IEnumerable<string> licenceCodes, DateTimeOffset utcNow, string version)
        {
            Guid = guid;
            // The sequence is stored as passed, not copied, so later changes to it change both
            // equality and the hash.
            LicenceCodes = licenceCodes;
            UtcNow = utcNow;
            Version = version;
        }

        public Guid Guid { get; }
        public IEnumerable<string> LicenceCodes { get; }
        public DateTimeOffset UtcNow { get; }
        public string Version { get; }

        public bool Equals(LicenceIdentity other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Codes must match pairwise and in order, so [A, B] differs from [B, A]. Two null
            // lists are equal, but a null list and an empty one are not. DateTimeOffset equality
            // compares the instant, not the offset.
            return Guid.Equals(other.Guid)
                   && UtcNow.Equals(other.UtcNow)
                   && string.Equals(Version, other.Version)
                   && ((LicenceCodes == null && other.LicenceCodes == null)
                       || (LicenceCodes != null
                           && other.LicenceCodes != null
                           && LicenceCodes.SequenceEqual(other.LicenceCodes)));
        }

        public override int GetHashCode()
        {
            // Null and empty code lists both fold to 0; otherwise each code is combined into the
            // hash in order.
            var licenceHash = LicenceCodes?.Any() == true
                ? LicenceCodes.Aggregate(0, (hash, str) => HashCode.Combine(hash, str?.GetHashCode() ?? 0))
                : 0;

            return HashCode.Combine(Guid, licenceHash, UtcNow, Version);
        }
    }
}
