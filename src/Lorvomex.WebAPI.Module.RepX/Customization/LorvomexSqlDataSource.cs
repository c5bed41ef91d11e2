/*
 * A SqlDataSource that supplies display names for the report field list. It hides four internal
 * column names and top-level fields starting with "__", and labels nested "CDim_" fields as custom
 * fields. The copy constructor clones another source through that source's XML.
 */
using System;
using System.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Sql;
using Lorvomex.WebAPI.Module.RepX.Services;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	public class LorvomexSqlDataSource : SqlDataSource, IDisplayNameProvider
	{
		private readonly string[] hiddenFields = new string[4] { "st_last_modified", "st_shadowdata", "Guid", "ElementId" };

		public LorvomexSqlDataSource()
		{
		}

		public LorvomexSqlDataSource(SqlDataSource copyFrom)
		{
			LoadFromXml(copyFrom.SaveToXml());
		}

		public string GetDataSourceDisplayName()
		{
			return "Źródło danych Lorvomex";
		}

		public string GetFieldDisplayName(string[] fieldAccessors)
		{
			// The last accessor is the field name; an empty array throws.
			string text = fieldAccessors[fieldAccessors.Length - 1];
			if (text.StartsWith("__") && fieldAccessors.Length == 1)
			{
				return null;
			}
			if (hiddenFields.Contains(text))
			{
				return null;
			}
			// Only nested CDim_ fields are translated; a top-level one keeps its raw name.
			if (text.StartsWith("CDim_") && fieldAccessors.Length > 1)
			{
				return TranslateCustomFieldName(fieldAccessors);
			}
			return text;
		}

		private string TranslateCustomFieldName(string[] fieldPath)
		{
			string text = fieldPath[fieldPath.Length - 1];
			// With translation on, the name is looked up: an unknown or empty result keeps the raw
			// name without the prefix, and an inactive field is hidden. With translation off,
			// "CDim_Color" becomes "Pole własne: Color".
			if (WellKnown.TranslateCustomFieldNames)
			{
				GetCustomFieldResult customField = CustomFieldService.GetCustomField(fieldPath);
				if (customField == null || customField.IsEmpty)
				{
					return text;
				}
				if (!customField.IsActive)
				{
					return null;
				}
				text = customField.Name;
			}
			else
			{
				text = text.Substring("CDim_".Length);
			}
			return "Pole własne: " + text;
		}
	}
}
