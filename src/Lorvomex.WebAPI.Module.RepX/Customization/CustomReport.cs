/*
 * A DevExpress report that carries its stored model and a per-action GUID, and is resolved through
 * Unity. After resolving, call Initialize: it sets the model and GUID and adds the standard
 * calculated fields the base info service builds for that GUID. ApplyPrintParametersValue fills
 * the report parameters before printing, and ToArray and FromArray round-trip the layout as XML
 * bytes. A clone resolves a fresh instance with the same model and a new GUID. While the layout
 * loads, one external data-source type name is rewritten to this assembly's LorvomexSqlDataSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using Lorvomex.WebAPI.Module.RepX.Models;
using Lorvomex.WebAPI.Module.RepX.Utils;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	public class CustomReport : XtraReport
	{
		private readonly IUnityContainer unityContainer;

		private readonly ICustomReportBaseInfoService customReportBaseInfoService;

		public ReportModel DbReport { get; set; }

		public bool IsNewReport
		{
			get
			{
				// Reads RepXReport/Id from the model's XML. A missing element or an Id of 0 or
				// less means a new report; non-numeric text makes Convert.ToInt32 throw.
				string id = DbReport.Document.Element("RepXReport")?.Element("Id")?.Value;
				if (id != null)
				{
					return Convert.ToInt32(id) <= 0;
				}
				return true;
			}
		}

		public string ReportName
		{
			get
			{
				// The getter prefers DisplayName over Name. The setter stores the text as
				// DisplayName and, with spaces turned into underscores, as Name, e.g. "Faktura
				// VAT" becomes "Faktura_VAT".
				if (!string.IsNullOrEmpty(base.DisplayName))
				{
					return base.DisplayName;
				}
				return base.Name;
			}
			set
			{
				base.DisplayName = value;
				base.Name = value.Replace(" ", "_");
			}
		}

		public Guid ReportActionGuid { get; private set; }

		public CustomReport(IUnityContainer unityContainer, ICustomReportBaseInfoService customReportBaseInfoService)
		{
			this.unityContainer = unityContainer;
			this.customReportBaseInfoService = customReportBaseInfoService;
		}

		public CustomReport Initialize(ReportModel dbReport, Guid reportActionGuid)
		{
			DbReport = dbReport;
			ReportActionGuid = reportActionGuid;
			base.CalculatedFields.AddRange(customReportBaseInfoService.PrepareFields(ReportActionGuid).ToArray());
			return this;
		}

		public void ApplyPrintParametersValue(int[] objectIds, IDictionary<string, object> printParameters)
		{
			foreach (Parameter parameter in base.Parameters)
			{
				// OidList always receives the object IDs, whether or not it is enabled and whether
				// or not printParameters is null.
				if (parameter.Name.Equals("OidList"))
				{
					parameter.Value = objectIds;
				}
				else if (parameter.Enabled && printParameters != null && printParameters.TryGetValue(parameter.Name, out var value) && value != null && (value.GetType() == parameter.Type || value.GetType().IsNumeric() && parameter.Type.IsNumeric()))
				{
					// Reached only for an enabled parameter whose key is present with a non-null
					// value that has exactly the parameter's type, or where both types are
					// numeric. An int 5 is converted for a decimal parameter, while the string "5"
					// for an int parameter is skipped.
					parameter.Value = XmlConverter.ToType(value, parameter.Type);
				}
			}
		}

		public byte[] ToArray(string name = null)
		{
			using MemoryStream memoryStream = new MemoryStream();
			// Renaming before the save makes the serialized layout carry the new name.
			if (!string.IsNullOrEmpty(name))
			{
				ReportName = name;
			}
			SaveLayoutToXml(memoryStream);
			return memoryStream.ToArray();
		}

		public void FromArray(byte[] data)
		{
			using MemoryStream stream = new MemoryStream(data);
			LoadLayoutFromXml(stream, active: false);
		}

		protected override XtraReport CreateClone()
		{
			// The clone shares DbReport but gets its own action GUID.
			return unityContainer.Resolve<CustomReport>().Initialize(DbReport, Guid.NewGuid());
		}

		protected override object CreateCollectionItem(string propertyName, XtraItemEventArgs e)
		{
			// During deserialization, ComponentStorage items that are metadata properties are
			// dropped by returning null.
			if ("ComponentStorage".Equals(propertyName) && e.Item.IsMetadataProperty())
			{
				return null;
			}
			// An ObjectStorage item with this exact external type name is pointed at this
			// assembly's LorvomexSqlDataSource before the base class creates it.
			if (string.Equals(propertyName, "ObjectStorage") && e.Item.TryGetChildPropertyValue("ObjectType", out string value) && string.Equals(value, "Lorvomex.Reports.External.Service.RepCustomization.LorvomexSqlDataSource,Lorvomex.Reports.External.Service"))
			{
				e.Item.ReplaceType("ObjectType", "Lorvomex.WebAPI.Module.RepX.Customization.LorvomexSqlDataSource,Lorvomex.WebAPI.Module.RepX");
			}
			return base.CreateCollectionItem(propertyName, e);
		}
	}
}
