/*
 * Route constraint that accepts a value that is already a TEnum, an integer defined in TEnum, or a
 * member name in any letter case. A missing or null value fails the match.
 */
namespace PrilaDex.WebAPI.Routing;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Web.Http.Routing;

/// <summary>
/// Ograniczenie trasy dla wartości enuma podanej liczbą lub nazwą, np. {invoiceKind:IssueInvoiceKind=-1}.
/// </summary>
public class EnumRouteConstraint<TEnum> : IHttpRouteConstraint where TEnum : struct, Enum
{
    public bool Match(HttpRequestMessage request, IHttpRoute route, string parameterName, IDictionary<string, object> values, HttpRouteDirection routeDirection)
    {
        if (!values.TryGetValue(parameterName, out var value) || value == null)
        {
            return false;
        }

        if (value is TEnum)
        {
            return true;
        }

        var text = Convert.ToString(value, CultureInfo.InvariantCulture);
        // The integer test comes first, so "-1" matches only if -1 is a defined value. Names go
        // through TryParse. IsDefined then rejects combinations such as "A,B" unless the combined
        // value is itself defined.
        return int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var number)
            ? Enum.IsDefined(typeof(TEnum), number)
            : Enum.TryParse<TEnum>(text, true, out var parsed) && Enum.IsDefined(typeof(TEnum), parsed);
    }
}
