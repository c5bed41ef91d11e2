/*
 * Contract that builds a custom report from a report id and an action GUID.
 */
using Lorvomex.WebAPI.Module.RepX.Customization;
using System;


namespace Lorvomex.WebAPI.Module.RepX.Services;

public interface IReportFactory
{
	CustomReport CreateReport(int reportId, Guid reportActionGuid);
}
