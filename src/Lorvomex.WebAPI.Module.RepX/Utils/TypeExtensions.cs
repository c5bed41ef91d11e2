/*
 * Reflection helpers that classify CLR types for conversion code. They unwrap Nullable<T>, tell
 * whether a type accepts null, produce default values, and report whether a type is a supported
 * integer or floating type, along with its range as decimal. Most helpers first reduce the type
 * with GetBaseType, so int and int? give the same answer.
 */
using System;

namespace Lorvomex.WebAPI.Module.RepX.Utils {
    public static class TypeExtensions {
        public static bool IsNullable(this Type type) {
            return type.IsNullable(out _);
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt;; reference types such as string give false even though
        /// they accept null (CanBeNull covers those).
        /// </summary>
        public static bool IsNullable(this Type type, out Type underlyingType) {
            underlyingType = Nullable.GetUnderlyingType(type);
            return underlyingType != null;
        }

        /// <summary>
        /// Value types are wrapped, so int becomes int?; reference types, or nullable false, return
        /// the type unchanged.
        /// </summary>
        public static Type MakeNullable(this Type type, bool nullable = true) {
            if (nullable && type.IsValueType) {
                return typeof(Nullable<>).MakeGenericType(new Type[] { type });
            } else {
                return type;
            }
        }

        public static Type GetBaseType(this Type type) {
            return type.IsNullable(out Type underlyingType) ? underlyingType : type;
        }

        public static bool CanBeNull(this Type type) {
            return !type.IsValueType || type.IsNullable();
        }

        /// <summary>
        /// Reference types yield null. Value types yield a boxed zero value, e.g. 0 for int or
        /// false for bool; for int? the boxed result is null as well.
        /// </summary>
        public static object Default(this Type type) {
            object defVal = null;
            if (type.IsValueType) {
                defVal = Activator.CreateInstance(type);
            }
            return defVal;
        }

        public static bool IsNumeric(this Type type) {
            return type.IsInteger() || type.IsFloating();
        }

        /// <summary>
        /// Only short, int and long count; byte, uint, ulong and other integral types return false.
        /// </summary>
        public static bool IsInteger(this Type type) {
            var baseType = type.GetBaseType();
            return baseType == typeof(short) || baseType == typeof(int) || baseType == typeof(long);
        }

        public static bool IsFloating(this Type type) {
            var baseType = type.GetBaseType();
            return baseType == typeof(float) || baseType == typeof(double) || baseType == typeof(decimal);
        }

        /// <summary>
        /// Integer types give their own bound as decimal, e.g. int? gives -2147483648. Every other
        /// type, float and double included, gets decimal.MinValue.
        /// </summary>
        public static decimal MinValue(this Type type) {
            var baseType = type.GetBaseType();
            if (baseType == typeof(short)) {
                return new decimal(short.MinValue);
            } else if (baseType == typeof(int)) {
                return new decimal(int.MinValue);
            } else if (baseType == typeof(long)) {
                return new decimal(long.MinValue);
            } else {
                return decimal.MinValue;
            }
        }

        /// <summary>
        /// Mirrors MinValue, e.g. short gives 32767 and non-integer types give decimal.MaxValue.
        /// </summary>
        public static decimal MaxValue(this Type type) {
            var baseType = type.GetBaseType();
            if (baseType == typeof(short)) {
                return new decimal(short.MaxValue);
            } else if (baseType == typeof(int)) {
                return new decimal(int.MaxValue);
            } else if (baseType == typeof(long)) {
                return new decimal(long.MaxValue);
            } else {
                return decimal.MaxValue;
            }
        }
    }
}
