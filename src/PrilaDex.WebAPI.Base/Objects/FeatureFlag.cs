/*
 * Describes one switchable feature as built by ApplicationInformation.GetFeatureFlagsDefinitions;
 * Visible starts true and IsEnabled starts at the enum's default value.
 */
using PrilaDex.WebAPI.Base.Enums;
using System;

namespace PrilaDex.WebAPI.Base.Objects
{
    public class FeatureFlag
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ReleaseDate { get; set; }
        public string Description { get; set; }
        public ExperimentalFeatureStatus IsEnabled { get; set; }
        public bool Visible { get; set; } = true;
    }
}
