/*
 * Renders a report on the server to a PDF and lists the available report definitions. GetPDF loads
 * the definition and accepts only reports whose location is Server. It then registers the caller's
 * print data in the cache under a new GUID, and the report factory builds the report for that same
 * GUID. The document is created, exported to memory, and returned as Base64 together with a SHA-1
 * hash. The cache entry is removed in the finally block whether the export succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using PrilaDex.WebAPI.Interface.Common.ViewModels;
using Lorvomex.WebAPI.Interface.RepX.ViewModels;
using Lorvomex.WebAPI.Module.RepX.Cache;
using Lorvomex.WebAPI.Module.RepX.Customization;
using Lorvomex.WebAPI.Module.RepX.Exceptions;
using Lorvomex.WebAPI.Module.RepX.Mappers;
using Lorvomex.WebAPI.Module.RepX.Models;
using Lorvomex.WebAPI.Module.RepX.Repositories;
using PDF = PrilaDex.WebAPI.Interface.Common.ViewModels.PDF;

namespace Lorvomex.WebAPI.Module.RepX.Services
{
    public class ReportService : IReportService
    {
        private readonly IPrintDataCache printDataProvider;
        private readonly IReportDefinitionMapper reportDefinitionMapper;
        private readonly Lazy<IReportFactory> reportFactory;
        private readonly Lazy<IReportDefinitionRepository> reportDefinitionRepository;

        public ReportService(IPrintDataCache printDataProvider, IReportDefinitionMapper reportDefinitionMapper, Lazy<IReportFactory> reportFactory, Lazy<IReportDefinitionRepository> reportDefinitionRepository)
        {
            this.printDataProvider = printDataProvider;
            this.reportDefinitionMapper = reportDefinitionMapper;
            this.reportFactory = reportFactory;
            this.reportDefinitionRepository = reportDefinitionRepository;
        }

        public async Task<PDF> GetPDF(int reportId, int[] objectIds, PrintData data)
        {
            // The lazy repository is resolved on first use. The two checks below throw before the
            // try block, so these exceptions reach the caller unwrapped.
            var reportDefinition = reportDefinitionRepository.Value.Retrieve(reportId);
            if (reportDefinition == null)
            {
                throw new ReportDefinitionNotFoundException(reportId);
            }

            if (reportDefinition.Location != PrilaDex.WebAPI.Interface.Enums.enumRepXPrintLocation.Server)
            {
                throw new ReportDefinitionLocationNotSupportedException(reportId);
            }

            PDF pDF = null;
            // A new GUID for each call gives this print its own key in the cache. The report
            // created below is bound to that key.
            var reportActionGuid = Guid.NewGuid();

            try
            {
                printDataProvider.Register(reportActionGuid, data);
                var report = reportFactory.Value.CreateReport(reportId, reportActionGuid);
                // If data is null, Register runs first and this line then throws
                // NullReferenceException. The catch block wraps that in ReportGenerateException,
                // and the finally block still unregisters the key.
                report.ApplyPrintParametersValue(objectIds, data.ReportParameters);
                // The document must be created before it can be exported. Export then writes the
                // finished pages into the memory stream.
                await report.CreateDocumentAsync();
                using (var mStream = new MemoryStream())
                {
                    await report.ExportToPdfAsync(mStream, null);

                    var bytes = mStream.ToArray();
                    var base64 = Convert.ToBase64String(bytes);

                    string hash_SHA1 = string.Empty;

                    // The hash is SHA-1 over the raw PDF bytes, not over the Base64 text. Its 20
                    // bytes give a 28-character Base64 string.
                    using (var sha256 = new SHA1Managed())
                    {
                        hash_SHA1 = Convert.ToBase64String(sha256.ComputeHash(bytes));
                    }

                    pDF = new PDF
                    {
                        Hash_SHA1 = hash_SHA1,
                        ContentFile_Base64 = base64,
                        CreateDate = DateTime.Now
                    };

                    mStream.Close();
                }
                return pDF;
            }
            catch (Exception ex)
            {
                // Every failure inside the try block is wrapped, so callers see
                // ReportGenerateException with the original exception as its cause.
                throw new ReportGenerateException(ex);
            }
            finally
            {
                // This runs on success and on failure, so the cache does not keep the print data
                // after the call.
                printDataProvider.Unregister(reportActionGuid);
            }
        }

        public List<Interface.RepX.ViewModels.ReportDefinition> GetDefinitions()
        {
            var reportDefinitions = reportDefinitionRepository.Value.RetrieveAll();
            return reportDefinitionMapper.Map(reportDefinitions);
        }
    }
}
