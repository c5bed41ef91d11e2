/*
 * Builds a report for a stored report id: the definition is loaded from the repository, and a
 * CustomReport is resolved from the Unity container and initialised with it and the action guid.
 * Its layout is then loaded from the stored bytes before fields and data sources are adjusted.
 */
using Lorvomex.WebAPI.Module.RepX.Customization;
using System;
using Lorvomex.WebAPI.Module.RepX.Repositories;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    public class ReportFactory : IReportFactory
    {
        private readonly IUnityContainer unityContainer;
        /// <summary>
        /// Lazy, so the repository is only created on the first CreateReport call.
        /// </summary>
        private readonly Lazy<IReportRepository> reportRepository;
        private readonly ICustomReportDataSourceService customReportDataSourceService;
        private readonly ICustomReportBaseInfoService customReportBaseInfoService;

        public ReportFactory(IUnityContainer unityContainer, 
            Lazy<IReportRepository> reportRepository,
            ICustomReportDataSourceService customReportDataSourceService,
            ICustomReportBaseInfoService customReportBaseInfoService)
        {
            this.unityContainer = unityContainer;
            this.reportRepository = reportRepository;
            this.customReportDataSourceService = customReportDataSourceService;
            this.customReportBaseInfoService = customReportBaseInfoService;
        }

        public CustomReport CreateReport(int reportId, Guid reportActionGuid)
        {
            var reportModel = reportRepository.Value.Retrieve(reportId);
            var report = unityContainer.Resolve<CustomReport>().Initialize(reportModel, reportActionGuid);
            report.DbReport = reportModel;
            report.FromArray(reportModel.File);
            // ReplaceFields and Prepare run after FromArray, so both work on the layout loaded
            // from the stored file.
            customReportBaseInfoService.ReplaceFields(report);
            customReportDataSourceService.Prepare(report);
            return report;
        }
    }
}
