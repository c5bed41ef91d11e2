/*
 * Converts between CLR values and the culture-invariant text form used in XML, and compares XML
 * values. ToString writes a value as XML text and can strip characters XML cannot hold. The two
 * ToType overloads parse or convert back to a requested type, mapping empty input to a default.
 * IsDecimal and IsInteger test strings, while ValueEquals, IsNull and IsNullOrDefault treat
 * numerically equal text and xsi:nil elements as matching.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Lorvomex.WebAPI.Module.RepX.Utils {
    public static class XmlConverter {

        public static string ToString(object obj, bool verifyXmlChars = true) {
            string xmlStr = ToStringInternal(obj);
            if (verifyXmlChars && !string.IsNullOrEmpty(xmlStr)) {
                try {
                    xmlStr = XmlConvert.VerifyXmlChars(xmlStr);
                } catch (XmlException) {
                    var strBuilder = new StringBuilder();
                    foreach (var ch in xmlStr) {
                        if (XmlConvert.IsXmlChar(ch)) {
                            strBuilder.Append(ch);
                        }
                    }
                    xmlStr = strBuilder.ToString();
                }
            }

            return xmlStr;
        }

        private static string ToStringInternal(object obj) {
            if (obj == null) {
                return null;
            }

            if (obj is string str) {
                return str;
            }

            // Primitives go through XmlConvert, giving invariant text such as "true" or "1.5", and
            // DateTime is written in local mode. Guid reaches the default branch because its type
            // code is Object. Anything else uses Convert.ToString, which follows the current
            // culture.
            switch (Type.GetTypeCode(obj.GetType())) {
                case TypeCode.Boolean: return XmlConvert.ToString((bool)obj);
                case TypeCode.Single: return XmlConvert.ToString((float)obj);
                case TypeCode.Double: return XmlConvert.ToString((double)obj);
                case TypeCode.Decimal: return XmlConvert.ToString((decimal)obj);
                case TypeCode.Int16: return XmlConvert.ToString((short)obj);
                case TypeCode.Int32: return XmlConvert.ToString((int)obj);
                case TypeCode.Int64: return XmlConvert.ToString((long)obj);
                case TypeCode.DateTime: return XmlConvert.ToString((DateTime)obj, XmlDateTimeSerializationMode.Local);
                default: {
                        if (obj is Guid guid) {
                            return XmlConvert.ToString(guid);
                        } else {
                            return Convert.ToString(obj);
                        }
                    }
            }
        }

        public static object ToType(string str, Type type) {
            if (type == null || type == typeof(string)) {
                return str;
            }

            if (string.IsNullOrEmpty(str)) {
                // Empty text gives a zero value for non-nullable value types, e.g. 0 for int, but
                // null for DateTime, nullable types and reference types.
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null && type != typeof(DateTime) ? Activator.CreateInstance(type) : null;
            }

            var baseType = type.GetBaseType();
            switch (Type.GetTypeCode(baseType)) {
                case TypeCode.Single: return XmlConvert.ToSingle(str);
                case TypeCode.Double: return XmlConvert.ToDouble(str);
                case TypeCode.Decimal: return XmlConvert.ToDecimal(str);
                case TypeCode.Int16: return XmlConvert.ToInt16(str);
                case TypeCode.Int32: return XmlConvert.ToInt32(str);
                case TypeCode.Int64: return XmlConvert.ToInt64(str);
                // Lower-cased because XmlConvert.ToBoolean accepts only lowercase true/false or
                // 1/0, so "True" is read as true.
                case TypeCode.Boolean: return XmlConvert.ToBoolean(str.ToLower());
                case TypeCode.DateTime: return XmlConvert.ToDateTime(str, XmlDateTimeSerializationMode.Local);
                default: {
                        if (baseType == typeof(Guid)) {
                            return XmlConvert.ToGuid(str);
                        }
                        return Convert.ChangeType(str, baseType, CultureInfo.InvariantCulture);
                    }
            }
        }

        /// <summary>
        /// Null follows the same default rule as empty text, and a value already of the target type
        /// is returned as is. Text is parsed by the string overload, and anything else goes through
        /// Convert.ChangeType to the underlying type, e.g. int 5 with target long? gives 5L.
        /// </summary>
        public static object ToType(object value, Type type) {
            if (value == null) {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null && type != typeof(DateTime) ? Activator.CreateInstance(type) : null;
            }

            if (type == value.GetType()) {
                return value;
            } else if (value is string valStr) {
                return ToType(valStr, type);
            } else {
                return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
            }
        }

        public static bool IsDecimal(string strVal) {
            if (string.IsNullOrEmpty(strVal)) {
                return false;
            }
            // Accepts digits with an optional leading sign and a decimal point in invariant form,
            // e.g. "-12.5". Spaces, thousand separators or an exponent make it false.
            return decimal.TryParse(strVal, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _);
        }

        public static bool IsInteger(string val) {
            if (string.IsNullOrEmpty(val)) {
                return false;
            }

            bool signExisting = false;
            foreach (var ch in val) {
                if (!char.IsDigit(ch)) {
                    if (ch == '-' || ch == '+') {
                        if (signExisting) {
                            return false;
                        }
                        signExisting = true;
                    } else {
                        return false;
                    }
                }
            }
            return true;
        }

        #region Porównaniue XElement

        public static bool ValueEquals(string v1, string v2) {
            // Exact match first; otherwise two decimal strings compare by value, so "1.0" equals
            // "1.00".
            if (string.Equals(v1, v2)) {
                return true;
            }

            if (IsDecimal(v1?.Trim()) && IsDecimal(v2?.Trim())) {
                var dv1 = XmlConvert.ToDecimal(v1);
                var dv2 = XmlConvert.ToDecimal(v2);
                return dv1 == dv2;
            }

            return false;
        }

        public static bool ValueEquals(XElement x, XElement y) {
            return (CheckIsNullValue(x) && CheckIsNullValue(y)) || ValueEquals(x?.Value, y?.Value);
        }

        private static bool CheckIsNullValue(XElement xElement) {
            // Empty means absent, or carrying xsi:nil="true" with empty or numeric-zero text. Two
            // such elements compare equal, e.g. a missing element and <a xsi:nil="true"/>.
            return xElement == null || IsNull(xElement) && (IsDecimal(xElement.Value?.Trim()) && XmlConvert.ToDecimal(xElement.Value.Trim()) == decimal.Zero || string.IsNullOrEmpty(xElement.Value));
        }
        #endregion Porównaniue XElement

        /// <summary>
        /// Only the exact value "true" counts, so xsi:nil="1" is not nil; a null element is.
        /// </summary>
        public static bool IsNull(this XElement element) {
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            var attrNil = element?.Attributes().FirstOrDefault(e => e.Name == xsi + "nil");
            return element == null || attrNil?.Value == "true";
        }

        /// <summary>
        /// Beyond IsNull, text that parses as decimal zero, such as "0.00", also counts as default.
        /// </summary>
        public static bool IsNullOrDefault(this XElement element) {
            if (element.IsNull()) {
                return true;
            } else if (IsDecimal(element?.Value.Trim()) && XmlConvert.ToDecimal(element.Value.Trim()) == decimal.Zero) {
                return true;
            } else if (element?.Value == null) {
                return true;
            }
            return false;
        }
    }
}
