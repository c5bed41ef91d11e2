using System.ComponentModel;

namespace Lorvomex.WebApi.Infrastructure.Enums
{
    /// <summary>
    /// StartsWith, EndsWith and Contains share the "Like" description, so a description cannot be
    /// mapped back to a single member.
    /// </summary>
    public enum OperatorValueEnum
    {
        [Description("=")]
        Equal = 1,

        [Description("!=")]
        NotEqual,

        [Description("Like")]
        StartsWith,

        [Description("Like")]
        EndsWith,

        [Description("Like")]
        Contains,

        [Description("<")]
        Less,

        [Description("<=")]
        LessOrEqual,

        [Description(">")]
        Greater,

        [Description(">=")]
        GreaterOrEqual,

        /// <summary>
        /// Filter - istnieje tylko w przypadku wewnętrznego odwołania. Filtrowanie na sobie nigdy nie przypisywane
        /// </summary>
        Filter,

        // Nazwy używane przez kontrolery (moduł Products) i DynamicFilterCriteriaModelBinder (PrilaDex.WebAPI.Core)
        [Description("=")]
        Equals = Equal,

        /// <summary>
        /// Equals and Multiple share the numeric values of Equal (1) and Filter (10), so ToString
        /// or parsing may yield either name.
        /// </summary>
        Multiple = Filter,
    }
}
