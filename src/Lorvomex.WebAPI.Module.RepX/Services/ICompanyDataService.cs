/*
 * Internal contract for company data lookups, either by an optional document date, an optional
 * department and a document flag, or by a single date.
 */
using System;
using Lorvomex.WebAPI.Module.RepX.Abstractions;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
	internal interface ICompanyDataService
	{
		CompanyData RetrieveCompanyData(DateTime? documentDate, int? departmentId, bool isDocument);
		CompanyData GetCompanyData(DateTime dateTime);
	}
}
