/*
 * Runs once per API operation and rewrites each parameter whose API description reports an enum
 * type. Such a parameter is shown as an int32 with a fixed list of allowed numbers. A text block
 * is added to its description that pairs each number with a label. The label comes from the
 * member's Description attribute, or from its name if it has none.
 */
using Swashbuckle.Swagger;
using System;
using System.Linq;
using System.Web.Http.Description;

namespace PrilaDex.WebAPI.Swagger
{
    internal class DescribeEnumMemberValuesFilter : IOperationFilter
    {
        public void Apply(Operation operation, SchemaRegistry schemaRegistry, ApiDescription apiDescription)
        {
            if (operation?.parameters == null) return;

            foreach (var parameter in operation.parameters)
            {
                // Swagger parameters are matched to API parameter descriptions by name only, and
                // the first match wins.
                var description = apiDescription.ParameterDescriptions.FirstOrDefault(p => p.Name == parameter.name);
                if (description?.ParameterDescriptor?.ParameterType?.IsEnum != true) continue;

                var enumType = description.ParameterDescriptor.ParameterType;
                if (enumType.IsGenericType && enumType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    enumType = Nullable.GetUnderlyingType(enumType);
                }

                if (enumType == null || !enumType.IsEnum) continue;

                var enumValues = Enum.GetValues(enumType);
                // Enum aliases share one value, and Distinct collapses them so ToDictionary does
                // not throw on a duplicate key. The unboxing cast to int works only for enums
                // whose underlying type is int. For example, enum { A = 1, B = 2 } with
                // Description("First") on A gives {1: "First", 2: "B"}.
                var enumDictionary = enumValues.Cast<object>().Distinct().ToDictionary(value => (int)value,
                                                                            value => GetEnumDescription((Enum)value));

                // With that example, the text after the heading line is "* 1 = First,\n* 2 = B".
                var descriptions = "Dostępne wartości:\n" + string.Join(",\n", enumDictionary.Select(x => string.Format("* {0} = {1}", x.Key, x.Value)));

                if (!string.IsNullOrEmpty(parameter.description))
                {
                    // The block is appended directly, with no separator between it and the
                    // existing description.
                    parameter.description += descriptions;
                }
                else
                {
                    parameter.description = descriptions;
                }

                parameter.type = "integer";
                parameter.format = "int32";
                // The allowed values are the numeric keys, so clients send numbers rather than
                // member names.
                parameter.@enum = enumDictionary.Keys.Cast<object>().ToList();
            }
        }

        private static string GetEnumDescription(Enum value)
        {
            var type = value.GetType();
            // A value with no member of its own (an undefined number or a combination of flags)
            // formats to text that names no field, so the lookup fails and the plain formatted
            // value is used.
            var field = type.GetField(value.ToString());
            if (field == null)
            {
                return value.ToString();
            }

            var customAttributes = (System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (customAttributes.Length == 0)
            {
                return value.ToString();
            }

            // Only the first Description attribute declared directly on the field is used.
            return customAttributes[0].Description;
        }
    }

}
