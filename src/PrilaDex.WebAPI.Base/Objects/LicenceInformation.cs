/*
 * Serializable record of one licence entry: a module and feature name plus typed value slots for
 * int, decimal, bool, string, date and arbitrary object. The slots can be set only through the
 * constructor. DeepClone returns an independent copy by serializing and deserializing the instance
 * in memory.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PrilaDex.WebAPI.Base.Objects
{
    [Serializable]
    public class LicenceInformation
    {
        /// <summary>
        /// Slots that are not passed keep 0, false or null, so readers must know which slot a given
        /// feature uses.
        /// </summary>
        public LicenceInformation(string module, string feature, int valueInt = 0, decimal valueDecimal = 0, bool valueBool = false, string valueString = null, DateTime? valueDateTime = null, object valueObject = null)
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

        public string Module { get; private set; }
        public string Feature { get; private set; }
        public int ValueInt { get; private set; }
        public decimal ValueDecimal { get; private set; }
        public bool ValueBool { get; private set; }
        public string ValueString { get; private set; }
        public DateTime? ValueDateTime { get; private set; }
        public object ValueObject { get; private set; }

        /// <summary>
        /// Metoda klonuje obiekt wraz ze wszystkimi polami.
        /// </summary>
        /// <returns>Obiekt typu LicenceInformation</returns>
        public LicenceInformation DeepClone()
        {
            LicenceInformation newObject = null;
            // Nastąpi klonowanie 
            using (var memoryStream = new MemoryStream())
            {
                // The BinaryFormatter round trip also copies ValueObject's object graph, but
                // Serialize throws SerializationException if that object's type is not marked
                // serializable.
                var bf = new BinaryFormatter();
                // Zapis do strumienia
                bf.Serialize(memoryStream, this);
                // Wznawiany jest strumień
                memoryStream.Position = 0;
                // Tworzony jest nowy obiekt
                newObject = bf.Deserialize(memoryStream) as LicenceInformation;
            }

            return newObject;
        }
    }
}
