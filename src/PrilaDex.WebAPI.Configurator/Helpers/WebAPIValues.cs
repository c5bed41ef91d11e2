using System;
using System.Collections.Generic;
using PrilaDex.WebAPI.Configurator.Models;

namespace PrilaDex.WebAPI.Configurator.Helpers
{
    /// <summary>
    /// Wartości słownikowe ustawień WebAPI (tryby pracy modułów, ustawienie WorkMode)
    /// </summary>
    public sealed class WebAPIValues
    {
        /// <summary>
        /// Single shared instance; the lists are mutable, so a change made through them is seen by
        /// every caller.
        /// </summary>
        private static readonly Lazy<WebAPIValues> lazy = new Lazy<WebAPIValues>(() => new WebAPIValues());

        public static WebAPIValues Instance => lazy.Value;

        private WebAPIValues()
        {
        }

        /// <summary>
        /// Tryby pracy WebAPI Handel (1 - domyślny)
        /// </summary>
        public List<WorkModeModel> HMF_WorkModes { get; } = new List<WorkModeModel>
        {
            new WorkModeModel { Id = 1, Name = "Fakturowanie" },
            new WorkModeModel { Id = 2, Name = "WMS" }
        };

        /// <summary>
        /// Tryby pracy WebAPI FK (1 - domyślny)
        /// </summary>
        public List<WorkModeModel> FKF_WorkModes { get; } = new List<WorkModeModel>
        {
            new WorkModeModel { Id = 1, Name = "Standardowy" }
        };
    }
}
