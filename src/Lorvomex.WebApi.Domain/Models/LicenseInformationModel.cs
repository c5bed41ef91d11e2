/*
 * Read-only license entry keyed by module and feature, holding one value per supported type and
 * deep-copied through a JSON round trip.
 */
using Newtonsoft.Json;
using System;

namespace Lorvomex.WebApi.Domain.Models
{
    public class LicenseInformationModel : ICloneable
    {
        /// <summary>
        /// Json.NET builds instances through this constructor and matches parameter names to JSON
        /// properties, since the getters have no public setters.
        /// </summary>
        [JsonConstructor]
        public LicenseInformationModel(string module, string feature, int valueInt, decimal valueDecimal, bool valueBool, string valueString, DateTime? valueDateTime, object valueObject)
        {
            Module = module;
            Feature = feature;
            ValueInt = valueInt;
            ValueDecimal = valueDecimal;
            ValueBool = valueBool;
            ValueString = valueString;
            ValueDateTime = valueDateTime;
            ValueObject = valueObject;
        }

        public string Module { get; }

        public string Feature { get; }

        public int ValueInt { get; }

        public decimal ValueDecimal { get; }

        public bool ValueBool { get; }

        public string ValueString { get; }

        public DateTime? ValueDateTime { get; private set; }

        public object ValueObject { get; }

        public object Clone()
        {
            var jsonString = JsonConvert.SerializeObject(this);
            // ValueObject comes back as whatever Json.NET makes of untyped JSON, such as a
            // JObject, not as its original type.
            return JsonConvert.DeserializeObject<LicenseInformationModel>(jsonString);
        }
    }
}
