// Part of the DevExpress XtraReports stand-in (DevExpress, not served): a plain evaluator of the DevExpress criteria language used in report expressions: literals, [fields], ?parameters, calculated fields, operators, common functions and the registered custom functions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Expressions
{
    internal sealed class CriteriaEvaluator
    {
        private readonly XtraReport report;
        private readonly object row;
        private readonly string text;
        private int pos;
        private string summaryArgument;

        private CriteriaEvaluator(XtraReport report, string text, object row)
        {
            this.report = report;
            this.text = text;
            this.row = row;
        }

        public static object Evaluate(XtraReport report, string expression, object row)
        {
            if (string.IsNullOrWhiteSpace(expression)) return null;
            var evaluator = new CriteriaEvaluator(report, expression, row);
            object value = evaluator.ParseOr();
            evaluator.SkipSpaces();
            if (evaluator.pos < evaluator.text.Length)
                throw new FormatException("Nieoczekiwany znak w wyrażeniu: " + expression.Substring(evaluator.pos));
            return value;
        }

        private object ParseOr()
        {
            object left = ParseAnd();
            while (Keyword("Or") || Symbol("||")) { object right = ParseAnd(); left = ToBool(left) || ToBool(right); }
            return left;
        }

        private object ParseAnd()
        {
            object left = ParseNot();
            while (Keyword("And") || Symbol("&&")) { object right = ParseNot(); left = ToBool(left) && ToBool(right); }
            return left;
        }

        private object ParseNot()
        {
            if (Keyword("Not") || (Peek('!') && !PeekAt(1, '=') && Symbol("!"))) return !ToBool(ParseNot());
            return ParseComparison();
        }

        private object ParseComparison()
        {
            object left = ParseAdditive();
            foreach (string op in new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" })
            {
                if (Symbol(op))
                {
                    object right = ParseAdditive();
                    int c = Compare(left, right);
                    switch (op)
                    {
                        case "==": case "=": return c == 0;
                        case "!=": case "<>": return c != 0;
                        case "<": return c < 0;
                        case ">": return c > 0;
                        case "<=": return c <= 0;
                        default: return c >= 0;
                    }
                }
            }
            // Is Null and Is Not Null are the only keyword operators read after an operand. The In
            // and Between operators of the DevExpress criteria language are not parsed here, so
            // the text that follows the operand stays unread and Evaluate throws its
            // FormatException.
            if (Keyword("Is"))
            {
                bool negate = Keyword("Not");
                Keyword("Null");
                return negate ? left != null && !(left is DBNull) : left == null || left is DBNull;
            }
            return left;
        }

        private object ParseAdditive()
        {
            object left = ParseMultiplicative();
            while (true)
            {
                if (Symbol("+"))
                {
                    object right = ParseMultiplicative();
                    left = left is string || right is string ? Convert.ToString(left, CultureInfo.CurrentCulture) + Convert.ToString(right, CultureInfo.CurrentCulture)
                        : left is DateTime d && right is TimeSpan t ? (object)(d + t) : Arithmetic(left, right, (a, b) => a + b);
                }
                else if (Symbol("-"))
                {
                    object right = ParseMultiplicative();
                    left = Arithmetic(left, right, (a, b) => a - b);
                }
                else return left;
            }
        }

        private object ParseMultiplicative()
        {
            object left = ParseUnary();
            while (true)
            {
                if (Symbol("*")) left = Arithmetic(left, ParseUnary(), (a, b) => a * b);
                else if (Symbol("/")) left = Arithmetic(left, ParseUnary(), (a, b) => a / b);
                else if (Symbol("%")) left = Arithmetic(left, ParseUnary(), (a, b) => a % b);
                else return left;
            }
        }

        private object ParseUnary()
        {
            if (Symbol("-")) return Arithmetic(0m, ParseUnary(), (a, b) => a - b);
            if (Symbol("+")) return ParseUnary();
            return ParsePrimary();
        }

        private object ParsePrimary()
        {
            SkipSpaces();
            if (pos >= text.Length) throw new FormatException("Niekompletne wyrażenie: " + text);
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                object value = ParseOr();
                Expect(')');
                return value;
            }
            if (c == '\'')
            {
                var sb = new StringBuilder();
                pos++;
                while (pos < text.Length)
                {
                    if (text[pos] == '\'')
                    {
                        if (pos + 1 < text.Length && text[pos + 1] == '\'') { sb.Append('\''); pos += 2; continue; }
                        pos++;
                        return sb.ToString();
                    }
                    sb.Append(text[pos++]);
                }
                throw new FormatException("Niezamknięty tekst w wyrażeniu: " + text);
            }
            if (c == '#')
            {
                int end = text.IndexOf('#', pos + 1);
                string date = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return DateTime.Parse(date, CultureInfo.InvariantCulture);
            }
            if (c == '[')
            {
                int end = text.IndexOf(']', pos);
                string name = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return GetField(name);
            }
            if (c == '?')
            {
                pos++;
                return GetParameter(ReadIdentifier());
            }
            if (char.IsDigit(c) || c == '.')
            {
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.')) pos++;
                string number = text.Substring(start, pos - start);
                // The type suffix is skipped, and any number with a point becomes decimal. In
                // DevExpress a d or f suffix gives a double or a single instead, so arithmetic and
                // comparisons on such literals can differ here.
                if (pos < text.Length && "mMdDfF".IndexOf(text[pos]) >= 0) pos++;
                if (number.Contains(".")) return decimal.Parse(number, CultureInfo.InvariantCulture);
                return int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? (object)i : long.Parse(number, CultureInfo.InvariantCulture);
            }
            string identifier = ReadIdentifier();
            if (identifier.Length == 0) throw new FormatException("Nieoczekiwany znak w wyrażeniu: " + text.Substring(pos));
            if (string.Equals(identifier, "True", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(identifier, "False", StringComparison.OrdinalIgnoreCase)) return false;
            if (string.Equals(identifier, "Null", StringComparison.OrdinalIgnoreCase)) return null;
            SkipSpaces();
            if (pos < text.Length && text[pos] == '(')
            {
                pos++;
                int argumentStart = pos;
                var args = new List<object>();
                SkipSpaces();
                if (!Symbol(")"))
                {
                    do { args.Add(ParseOr()); } while (Symbol(","));
                    Expect(')');
                }
                summaryArgument = args.Count > 0 ? text.Substring(argumentStart, pos - 1 - argumentStart) : null;
                return CallFunction(identifier, args.ToArray());
            }
            return GetField(identifier);
        }

        private object GetField(string name)
        {
            if (name.StartsWith("Parameters.", StringComparison.Ordinal)) return GetParameter(name.Substring("Parameters.".Length));
            for (XtraReport owner = report; owner != null; owner = (owner as DetailReportBand)?.MasterReport)
            {
                CalculatedField field = owner.CalculatedFields[name];
                if (field != null) return field.GetValueFor(report, row);
            }
            object value = ExpressionEvaluator.GetValue(row, name);
            return value is DBNull ? null : value;
        }

        private object GetParameter(string name)
        {
            var parameter = report?.Parameters[name];
            for (XtraReport owner = report; parameter == null && owner is DetailReportBand detail; owner = detail.MasterReport)
            {
                parameter = detail.MasterReport?.Parameters[name];
            }
            if (parameter == null) throw new InvalidOperationException("Nieznany parametr raportu: " + name);
            return parameter.Value;
        }

        private object CallFunction(string name, object[] args)
        {
            ICustomFunctionOperator custom = CustomFunctions.GetCustomFunction(name);
            if (custom != null)
            {
                if (custom is ReportCustomFunctionOperatorBase reportFunction && !reportFunction.IsValidOperandCount(args.Length))
                    throw new ArgumentException($"Nieprawidłowa liczba argumentów funkcji {name}.");
                return custom.Evaluate(args);
            }
            if (name.StartsWith("sum", StringComparison.OrdinalIgnoreCase) && name.Length > 3 && char.IsUpper(name[3]))
            {
                return Summary(name.Substring(3), args);
            }
            string Str(int i) => args.Length > i ? Convert.ToString(args[i], CultureInfo.CurrentCulture) ?? string.Empty : string.Empty;
            switch (name.ToLowerInvariant())
            {
                case "iif":
                    for (int i = 0; i + 1 < args.Length; i += 2) if (ToBool(args[i])) return args[i + 1];
                    return args.Length % 2 == 1 ? args[args.Length - 1] : null;
                case "isnull": return args.Length == 1 ? (object)(args[0] == null) : args[0] ?? args[1];
                case "isnullorempty": return string.IsNullOrEmpty(Str(0));
                case "concat": return string.Concat(args.Select(a => Convert.ToString(a, CultureInfo.CurrentCulture)));
                case "tostr": return Str(0);
                case "trim": return Str(0).Trim();
                case "upper": return Str(0).ToUpper();
                case "lower": return Str(0).ToLower();
                case "len": return Str(0).Length;
                case "substring": return args.Length > 2 ? Str(0).Substring(ToInt(args[1]), ToInt(args[2])) : Str(0).Substring(ToInt(args[1]));
                case "replace": return Str(0).Replace(Str(1), Str(2));
                case "contains": return Str(0).Contains(Str(1));
                case "startswith": return Str(0).StartsWith(Str(1), StringComparison.Ordinal);
                case "endswith": return Str(0).EndsWith(Str(1), StringComparison.Ordinal);
                case "formatstring": return string.Format(CultureInfo.CurrentCulture, Str(0), args.Skip(1).ToArray());
                case "round": return Math.Round(ToDecimal(args[0]), args.Length > 1 ? ToInt(args[1]) : 0, MidpointRounding.AwayFromZero);
                case "abs": return Math.Abs(ToDecimal(args[0]));
                case "toint": return ToInt(args[0]);
                case "todecimal": return ToDecimal(args[0]);
                case "todouble": return (double)ToDecimal(args[0]);
                case "now": return DateTime.Now;
                case "today": return DateTime.Today;
                case "getyear": return Convert.ToDateTime(args[0], CultureInfo.CurrentCulture).Year;
                case "getmonth": return Convert.ToDateTime(args[0], CultureInfo.CurrentCulture).Month;
                case "getday": return Convert.ToDateTime(args[0], CultureInfo.CurrentCulture).Day;
                case "getdate": return Convert.ToDateTime(args[0], CultureInfo.CurrentCulture).Date;
                default: throw new InvalidOperationException("Nieznana funkcja w wyrażeniu: " + name);
            }
        }

        /// <summary>sumSum/sumCount/sumAvg/sumMin/sumMax over the rows the report prints (its argument evaluated per row).</summary>
        private object Summary(string kind, object[] args)
        {
            // Every summary runs over all of the report's PrintRows, or over the current row alone
            // when there are none. DevExpress instead limits a summary in an expression to the
            // group or band the expression sits in.
            var rows = report?.PrintRows?.Cast<object>().ToList() ?? new List<object> { row };
            // the argument was parsed for the current row; evaluate its text again for every row
            string argument = summaryArgument;
            var values = rows.Select(r => argument == null ? null : Evaluate(report, argument, r)).Where(v => v != null).ToList();
            switch (kind.ToLowerInvariant())
            {
                case "count": return rows.Count;
                case "sum": return values.Aggregate(0m, (total, v) => total + ToDecimal(v));
                case "avg": return values.Count == 0 ? (object)null : values.Average(v => ToDecimal(v));
                case "min": return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(Compare)).First();
                case "max": return values.Count == 0 ? null : values.OrderBy(v => v, Comparer<object>.Create(Compare)).Last();
                default: throw new InvalidOperationException("Nieznana funkcja w wyrażeniu: sum" + kind);
            }
        }

        private static object Arithmetic(object left, object right, Func<decimal, decimal, decimal> operation)
        {
            if (left == null || right == null) return null;
            decimal result = operation(ToDecimal(left), ToDecimal(right));
            return left is double || right is double ? (object)(double)result : result;
        }

        private static int Compare(object left, object right)
        {
            if (left == null || left is DBNull) return right == null || right is DBNull ? 0 : -1;
            if (right == null || right is DBNull) return 1;
            if (IsNumber(left) && IsNumber(right)) return ToDecimal(left).CompareTo(ToDecimal(right));
            if (left is IComparable comparable && left.GetType() == right.GetType()) return comparable.CompareTo(right);
            return string.Compare(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture), StringComparison.Ordinal);
        }

        private static bool IsNumber(object value) => value is int || value is long || value is short || value is byte || value is decimal || value is double || value is float;
        private static decimal ToDecimal(object value) => value is string s ? decimal.Parse(s, CultureInfo.InvariantCulture) : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        private static int ToInt(object value) => (int)ToDecimal(value);
        private static bool ToBool(object value) => value is bool b ? b : value != null && !(value is DBNull) && Convert.ToBoolean(value, CultureInfo.InvariantCulture);

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }

        private bool Peek(char c)
        {
            SkipSpaces();
            return pos < text.Length && text[pos] == c;
        }

        private bool PeekAt(int offset, char c) => pos + offset < text.Length && text[pos + offset] == c;

        private bool Symbol(string symbol)
        {
            SkipSpaces();
            if (string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0) return false;
            pos += symbol.Length;
            return true;
        }

        private bool Keyword(string keyword)
        {
            SkipSpaces();
            if (pos + keyword.Length > text.Length || string.Compare(text, pos, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (pos + keyword.Length < text.Length && (char.IsLetterOrDigit(text[pos + keyword.Length]) || text[pos + keyword.Length] == '_')) return false;
            pos += keyword.Length;
            return true;
        }

        private void Expect(char c)
        {
            if (!Symbol(c.ToString())) throw new FormatException($"Oczekiwano '{c}' w wyrażeniu: {text}");
        }

        private string ReadIdentifier()
        {
            SkipSpaces();
            int start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.')) pos++;
            return text.Substring(start, pos - start);
        }
    }
}
