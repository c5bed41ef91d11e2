/*
 * Extensions for DevExpress serialized property trees. They read a named child's string value,
 * overwrite it, and spot entries whose ObjectType names a MetadataXmlDataSource.
 */
using DevExpress.Utils.Serializing.Helpers;

namespace Lorvomex.WebAPI.Module.RepX.Utils {
    internal static class XtraPropertyInfoExtensions {

        /// <summary>
        /// Returns false both when the child is missing and when its value is empty or not a
        /// string.
        /// </summary>
        public static bool TryGetChildPropertyValue(this XtraPropertyInfo propertyInfo, string name, out string value) {
            XtraPropertyInfo typeProperty = propertyInfo.ChildProperties[name];
            if (typeProperty != null) {
                value = typeProperty.Value as string;
                return !string.IsNullOrEmpty(value);
            }
            value = null;
            return false;
        }

        /// <summary>
        /// Does nothing when the named child is missing.
        /// </summary>
        public static void ReplaceType(this XtraPropertyInfo propertyInfo, string name, string newType) {
            XtraPropertyInfo typeProperty = propertyInfo.ChildProperties[name];
            if (typeProperty != null) {
                typeProperty.Value = newType;
            }
        }

        public static bool IsMetadataProperty(this XtraPropertyInfo item) {
            return item.TryGetChildPropertyValue("ObjectType", out string type) && type?.Contains("MetadataXmlDataSource") == true;
        }        
    }
}
