/*
 * Fixed feature-flag identifiers, parsed once when the class is first used and used as
 * FeatureFlag.Id values.
 */
using System;

namespace PrilaDex.WebAPI.Base.Objects
{
    public static class FeaturesGuids
    {
        public static readonly Guid EntityFrameworkGuid = Guid.Parse("8b23dc37-b6b9-4a27-9438-d385820efe7b");
        public static readonly Guid SerilogGuid = Guid.Parse("a5783486-70da-4d3e-af77-8ffa69a2d6b3");
    }
}
