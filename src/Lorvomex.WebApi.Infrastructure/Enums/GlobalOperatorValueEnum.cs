/*
 * Logical joins for filter conditions, each with its keyword text as its Description.
 */
using System.ComponentModel;

namespace Lorvomex.WebApi.Infrastructure.Enums
{
    public enum GlobalOperatorValueEnum
    {
        [Description("AND")]
        AND = 1,

        [Description("OR")]
        OR = 2,
    }
}
