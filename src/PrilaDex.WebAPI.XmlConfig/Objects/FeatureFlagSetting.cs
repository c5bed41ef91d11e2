/*
 * Stored state of one experimental feature, matched to the program's definitions by its Guid.
 */
using System;
using PrilaDex.WebAPI.Base.Enums;

namespace PrilaDex.WebAPI.XmlConfig.Objects
{
    /// <summary>
    /// Zapisany stan funkcji eksperymentalnej.
    /// </summary>
    public class FeatureFlagSetting
    {
        public Guid Feature { get; set; }

        public ExperimentalFeatureStatus IsEnabled { get; set; }

        /// <summary>
        /// Null leaves the visibility from the feature's definition unchanged.
        /// </summary>
        public bool? Visible { get; set; }
    }
}
