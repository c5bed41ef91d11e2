/*
 * Builds the seven standard calculated fields a report offers and merges them into a report. The
 * fields are current user, product line, report text, issuer, receiver, remarks and footer.
 * PrepareFields creates the list once per service instance, capturing the print data found for the
 * GUID of that first call, and returns the same list and field objects on every later call.
 * ReplaceFields swaps same-named report fields for these and appends the rest. Values are computed
 * only when the report evaluates each field's GetValue handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;
using PrilaDex.WebAPI.Base.ExtensionMethods;
using PrilaDex.WebAPI.Interface.Attributes;
using PrilaDex.WebAPI.Services;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Cache;

namespace Lorvomex.WebAPI.Module.RepX.Customization
{
	public class CustomReportBaseInfoService : ICustomReportBaseInfoService
	{
		private readonly ICurrentUserService _currentUserService;

		private readonly IPrintDataCache _printDataProvider;

		/// <summary>
		/// Built once; after that, the GUID passed to PrepareFields no longer has any effect.
		/// </summary>
		private List<CalculatedField> _standardFields;

		public CustomReportBaseInfoService(ICurrentUserService currentUserService, IPrintDataCache printDataProvider)
		{
			_currentUserService = currentUserService;
			_printDataProvider = printDataProvider;
		}

		public List<CalculatedField> PrepareFields(Guid reportActionGuid)
		{
			if (_standardFields == null)
			{
				// Captured by the handlers below. If TryGet finds nothing it stays null: the
				// string fields then yield an empty string and ReportText yields null.
				PrintData printData = null;
				_standardFields = new List<CalculatedField>();
				_printDataProvider.TryGet(reportActionGuid, out printData);
				_currentUserService.GetCurrentUser();
				CalculatedField calculatedField = new CalculatedField
				{
					Name = "CurrentUser",
					DisplayName = "Aktualnie zalogowany użytkownik",
					FieldType = FieldType.String
				};
				// The user is read when the field is evaluated, not when it is prepared; with no
				// current user the value is an empty string.
				calculatedField.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = _currentUserService.GetCurrentUser()?.FullName ?? string.Empty;
				};
				CalculatedField calculatedField2 = new CalculatedField
				{
					Name = "AppInfo",
					DisplayName = "Linia produktowa",
					FieldType = FieldType.String
				};
				calculatedField2.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = WellKnown.AppLine;
				};
				CalculatedField calculatedField3 = new CalculatedField
				{
					Name = "ReportText",
					DisplayName = "Napis",
					FieldType = FieldType.String
				};
				calculatedField3.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					// Uses the description from the EnumPolishName attribute of ReportText.
					e.Value = printData?.ReportText.GetAttributeDescription<EnumPolishName>();
				};
				CalculatedField calculatedField4 = new CalculatedField
				{
					Name = "IssueBy",
					DisplayName = "Wystawiający",
					FieldType = FieldType.String
				};
				calculatedField4.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = printData?.IssuedBy ?? string.Empty;
				};
				CalculatedField calculatedField5 = new CalculatedField
				{
					Name = "ReceivedBy",
					DisplayName = "Odbierający",
					FieldType = FieldType.String
				};
				calculatedField5.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = printData?.ReceivedBy ?? string.Empty;
				};
				CalculatedField calculatedField6 = new CalculatedField
				{
					Name = "Disclaimer",
					DisplayName = "Uwagi",
					FieldType = FieldType.String
				};
				calculatedField6.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = printData?.Disclaimer ?? string.Empty;
				};
				CalculatedField calculatedField7 = new CalculatedField
				{
					Name = "Footer",
					DisplayName = "Stopka",
					FieldType = FieldType.String
				};
				calculatedField7.GetValue += delegate (object sender, GetValueEventArgs e)
				{
					e.Value = printData?.Footer ?? string.Empty;
				};
				// The order here is the order in which missing fields are appended to a report.
				_standardFields.Add(calculatedField);
				_standardFields.Add(calculatedField2);
				_standardFields.Add(calculatedField3);
				_standardFields.Add(calculatedField4);
				_standardFields.Add(calculatedField5);
				_standardFields.Add(calculatedField6);
				_standardFields.Add(calculatedField7);
			}
			return _standardFields;
		}

		public void ReplaceFields(CustomReport report)
		{
			// A copy, so removing matched entries leaves the cached list intact.
			List<CalculatedField> list = new List<CalculatedField>(PrepareFields(report.ReportActionGuid));
			// Iterates a snapshot because the loop removes from and adds to
			// report.CalculatedFields.
			foreach (CalculatedField field in new List<CalculatedField>(report.CalculatedFields))
			{
				// Matches by Name; report fields with no standard counterpart stay untouched.
				CalculatedField calculatedField = list.FirstOrDefault((CalculatedField x) => x.Name == field.Name);
				if (calculatedField == null)
				{
					continue;
				}
				list.Remove(calculatedField);
				report.CalculatedFields.Remove(field);
				// The standard field moves to the end. For example, [CurrentUser, MyField] becomes
				// [MyField, CurrentUser], and the other six standard fields are then appended.
				report.CalculatedFields.Add(calculatedField);
			}
			// Adds the standard fields the report did not already have.
			report.CalculatedFields.AddRange(list.ToArray());
		}
	}
}
