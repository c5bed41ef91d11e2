/*
 * Binds a JSON request body to DynamicFilterCriteriaModel. BindModel reads the raw body, parses it
 * to a JObject and hands it to ParseDynamicFilterCriteria. That method rebuilds the filter list by
 * hand, so each filter value can be a plain string or, for the Multiple operator, a nested
 * criteria object parsed recursively.
 */
using System;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Lorvomex.WebApi.Infrastructure.Models;
using Lorvomex.WebApi.Infrastructure.Enums;

namespace PrilaDex.WebAPI.Core.Services
{
    public class DynamicFilterCriteriaModelBinder : IModelBinder
    {
        public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
        {
            if (bindingContext == null)
            {
                throw new ArgumentNullException(nameof(bindingContext));
            }

            if (bindingContext.ModelType != typeof(DynamicFilterCriteriaModel))
            {
                return false;
            }

            // Blocks on the async read. An empty body means there is nothing to bind, so it
            // returns false.
            var body = actionContext.Request.Content.ReadAsStringAsync().Result;
            if (string.IsNullOrEmpty(body))
            {
                return false;
            }

            try
            {
                // DateParseHandling.None keeps date-like strings as strings, so filter values
                // reach the model unchanged.
                var jObject = JsonConvert.DeserializeObject<JObject>(body, new JsonSerializerSettings {DateParseHandling = DateParseHandling.None});

                var result = ParseDynamicFilterCriteria(jObject);

                bindingContext.Model = result;
                bindingContext.ValidationNode.ValidateAllProperties = true;
                bindingContext.ValidationNode.Validate(actionContext);

                return true;
            }
            catch (Exception)
            {
                // Any parsing failure, such as an unknown operator name or a missing filters key,
                // leaves the model unbound.
                return false;
            }
        }

        public DynamicFilterCriteriaModel ParseDynamicFilterCriteria(JObject jObject)
        {
            var result = jObject.ToObject<DynamicFilterCriteriaModel>();
            // ToObject fills the other properties. Its filters are discarded because Value is
            // rebuilt below with the right runtime type.
            result.Filters.Clear();

            var filter = jObject.GetValue("filters", StringComparison.InvariantCultureIgnoreCase);

            foreach (var joFilter in filter)
            {
                var jFilter = (JObject)joFilter;
                var columnFilter = new ColumnFilterCriteriaModel
                {
                    ColumnName = jFilter.GetValue("columnName", StringComparison.InvariantCultureIgnoreCase).Value<string>(),
                    Operator = (OperatorValueEnum)Enum.Parse(typeof(OperatorValueEnum), jFilter.GetValue("operator", StringComparison.InvariantCultureIgnoreCase).Value<string>(), true)
                };

                // Example: an operator of "multiple" parses case-insensitively to Multiple. Its
                // value object, with its own filters array, then becomes a nested criteria model.
                if (columnFilter.Operator == OperatorValueEnum.Multiple)
                {
                    columnFilter.Value = ParseDynamicFilterCriteria(jFilter.GetValue("value", StringComparison.InvariantCultureIgnoreCase).Value<JObject>());
                }
                else
                {
                    columnFilter.Value = jFilter.GetValue("value", StringComparison.InvariantCultureIgnoreCase).Value<string>();
                }
                result.Filters.Add(columnFilter);
            }

            return result;
        }
    }
}
