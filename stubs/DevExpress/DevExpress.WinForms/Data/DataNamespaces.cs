// Stand-in for DevExpress.Data and DevExpress.Data.Filtering (DevExpress WinForms, not served): the simple "[Field] = value" criteria a grid filter uses.
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.Data.Filtering
{
    public class CriteriaOperator
    {
        private static readonly Regex Simple = new Regex(@"^\s*\[(?<field>[^\]]+)\]\s*=\s*'?(?<value>[^']*?)'?\s*$");

        public string PropertyName { get; private set; }
        public string Value { get; private set; }

        public static CriteriaOperator Parse(string criteria)
        {
            if (string.IsNullOrWhiteSpace(criteria)) return null;
            // Only one [Field] = value test is understood, anything else throws FormatException;
            // DevExpress parses its whole criteria language.
            var match = Simple.Match(criteria);
            if (!match.Success) throw new FormatException("Nieobsługiwany filtr: " + criteria);
            return new CriteriaOperator { PropertyName = match.Groups["field"].Value, Value = match.Groups["value"].Value };
        }

        public bool Fit(object row)
        {
            if (row == null) return false;
            var property = TypeDescriptor.GetProperties(row)[PropertyName];
            if (property == null) return true;
            var value = property.GetValue(row);
            return string.Equals(Convert.ToString(value), Value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
