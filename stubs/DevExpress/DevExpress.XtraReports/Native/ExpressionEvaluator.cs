// Part of the DevExpress XtraReports stand-in (DevExpress, not served): evaluates expression bindings ([Field], [A.B], 'text', numbers) against the current row.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native
{
    public static partial class ExpressionEvaluator
    {
        /// <summary>Evaluator for expressions this reader does not know (calculated fields, functions); null leaves them empty.</summary>
        public static Func<XtraReport, string, object, object> Fallback { get; set; }

        public static object Evaluate(XtraReport report, string expression, object row)
        {
            string text = (expression ?? string.Empty).Trim();
            if (text.Length == 0)
            {
                return null;
            }
            if (text.StartsWith("[") && text.EndsWith("]") && text.IndexOf(']') == text.Length - 1)
            {
                object value = GetValue(row, text.Substring(1, text.Length - 2));
                return value == null && Fallback != null ? Fallback(report, text, row) : value;
            }
            if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
            {
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            }
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal number))
            {
                return number;
            }
            // Anything but a bare field, a quoted string or a number goes to Fallback, and with no
            // Fallback set it gives null, whereas DevExpress evaluates its whole expression
            // language, operators and functions included, itself.
            return Fallback?.Invoke(report, text, row);
        }

        /// <summary>Reads a dotted member path from a row (object, IDictionary or ICustomTypeDescriptor).</summary>
        public static object GetValue(object row, string path)
        {
            object value = row;
            foreach (string part in path.Split('.'))
            {
                if (value == null)
                {
                    return null;
                }
                if (value is IDictionary dictionary)
                {
                    value = dictionary.Contains(part) ? dictionary[part] : null;
                    continue;
                }
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(value).Find(part, true);
                if (descriptor != null)
                {
                    value = descriptor.GetValue(value);
                    continue;
                }
                FieldInfo field = value.GetType().GetField(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                value = field?.GetValue(value);
            }
            return value;
        }
    }
}
