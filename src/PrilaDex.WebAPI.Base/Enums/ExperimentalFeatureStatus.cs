/*
 * Three-state switch for an experimental feature, each value with a Polish display description.
 */
using System.ComponentModel;

namespace PrilaDex.WebAPI.Base.Enums
{
    public enum ExperimentalFeatureStatus
    {
        [Description(@"Domyślne")]
        Default = 0,

        [Description(@"Włączone")]
        Enabled = 1,

        [Description(@"Wyłączone")]
        Disabled = 2
    }
}
