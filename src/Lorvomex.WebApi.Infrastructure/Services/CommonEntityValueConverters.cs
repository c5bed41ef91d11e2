/*
 * EF Core value converters for columns whose database types differ from the model's: int and bool
 * stored as smallint, decimal stored as double.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Linq.Expressions;

using ExpressionOper = System.Linq.Expressions.Expression;

namespace Lorvomex.WebApi.Infrastructure.Services;

public static class CommonEntityValueConverters
{
    /// <summary>
    /// The cast to short does not check range, so values outside -32768..32767 wrap, for example
    /// 40000 is stored as -25536.
    /// </summary>
    public static readonly ValueConverter<int, short> IntToSmallintConverter
       = new ValueConverter<int, short>(
           convertToProviderExpression: value => (short)value,
           convertFromProviderExpression: value => value);

    /// <summary>
    /// Writing a decimal can lose digits past double precision.
    /// </summary>
    public static readonly ValueConverter<decimal, double> DecimalToFloatConverter
        = new ValueConverter<decimal, double>(
        convertToProviderExpression: value => (double)value,
        convertFromProviderExpression: value => (decimal)value);

    /// <summary>
    /// Stores true as 1 and false as 0; reading back treats any nonzero value as true.
    /// </summary>
    public static readonly ValueConverter<bool, short> BoolToSmallintConverter
        = new ValueConverter<bool, short>(
        convertToProviderExpression: value => value ? (short)1 : (short)0,
        convertFromProviderExpression: value => value != 0);
}
