using System;
using System.Collections.Generic;
using System.Reflection;
using PrilaDex.WebAPI.Core.Base;
using PrilaDex.WebAPI.Module.Common.DataAdapters;
using PrilaDex.WebAPI.Module.Common.Interfaces.Mappers;
using PrilaDex.WebAPI.Module.Sales.Interfaces;
using PrilaDex.WebAPI.Interface.Common.ViewModels;

namespace PrilaDex.WebAPI.Module.Sales.Services
{
    public class SalesDocumentTypeService : ValidationService, ISalesDocumentTypeService
    {
        private readonly Lazy<DocumentTypeDataAdapter> documentTypeDataAdapter;
        private readonly IDocumentTypeMapper documentTypeMapper;
        private readonly Lazy<DocumentSeriesDataAdapter> documentSeriesDataAdapter;        
        private readonly IDocumentSeriesMapper documentSeriesMapper;        

        public SalesDocumentTypeService(Lazy<DocumentTypeDataAdapter> documentTypeDataAdapter, 
            IDocumentTypeMapper documentTypeMapper, 
            Lazy<DocumentSeriesDataAdapter> documentSeriesDataAdapter, 
            IDocumentSeriesMapper documentSeriesMapper)
        {
            this.documentTypeDataAdapter = documentTypeDataAdapter;
            this.documentTypeMapper = documentTypeMapper;
            this.documentSeriesDataAdapter = documentSeriesDataAdapter;
            this.documentSeriesMapper = documentSeriesMapper;
        }

        public List<DocumentType> GetDEXDocumentTypes()
        {
            return GetDocumentTypes(46);
        }

        public List<DocumentType> GetFVSMDocumentTypes()
        {
            return GetDocumentTypes(124);            
        }

        public List<DocumentType> GetFVSDocumentTypes()
        {
            return GetDocumentTypes(40);
        }

        public List<DocumentType> GetFVWDocumentTypes()
        {
            return GetDocumentTypes(101);
        }

        public List<DocumentType> GetSKODocumentTypes()
        {
            return GetDocumentTypes(134);
        }

        public List<DocumentType> GetSKWDocumentTypes()
        {
            return GetDocumentTypes(150);
        }

        public List<DocumentType> GetPARDocumentTypes()
        {
            return GetDocumentTypes(50);
        }

        public List<DocumentType> GetSRSDocumentTypes()
        {
            return GetDocumentTypes(79);
        }

        public List<DocumentType> GetREXDocumentTypes()
        {
            return GetDocumentTypes(126);
        }

        public List<DocumentType> GetRUSDocumentTypes()
        {
            return GetDocumentTypes(42);
        }

        public List<DocumentType> GetWDTDocumentTypes()
        {
            return GetDocumentTypes(114);
        }

        public List<DocumentType> GetDXKDocumentTypes()
        {
            return GetDocumentTypes(45);
        }

        public List<DocumentType> GetPRKDocumentTypes()
        {
            return GetDocumentTypes(51);
        }

        public List<DocumentType> GetSRKDocumentTypes()
        {
            return GetDocumentTypes(80);
        }

        public List<DocumentType> GetRKSDocumentTypes()
        {
            return GetDocumentTypes(43);
        }


        public List<DocumentType> GetRXKDocumentTypes()
        {
            return GetDocumentTypes(127);
        }

        public List<DocumentType> GetFVMKDocumentTypes()
        {
            return GetDocumentTypes(125);
        }

        public List<DocumentType> GetFKSDocumentTypes()
        {
            return GetDocumentTypes(41);
        }

        public List<DocumentType> GetFKWDocumentTypes()
        {
            return GetDocumentTypes(102);
        }

        public List<DocumentType> GetSKKDocumentTypes()
        {
            return GetDocumentTypes(135);
        }

        public List<DocumentType> GetSKWKDocumentTypes()
        {
            return GetDocumentTypes(151);
        }

        public List<DocumentType> GetWKSDocumentTypes()
        {
            return GetDocumentTypes(118);
        }

        public List<DocumentType> GetWDTKDocumentTypes()
        {
            return GetDocumentTypes(120);
        }

        public List<DocumentType> GetDocumentTypes(int documentCharacter)
        {            
            var documentTypes = documentTypeDataAdapter.Value.GetListByDocumentCharacter(documentCharacter);
            return documentTypeMapper.Map(documentTypes);
        }

        public List<DocumentSeries> GetDocumentSeries(int documentTypeId)
        {
            var documentSeries = documentSeriesDataAdapter.Value.GetListByDocumentTypeOid(documentTypeId);
            return documentSeriesMapper.Map(documentSeries);
        }

        public bool IsThirdPartyContractorEnabledForDocumentType(string documentTypeCode)
        {
            var documentType = documentTypeDataAdapter.Value.GetByCode(documentTypeCode);
            if (documentType == null)
                throw new KeyNotFoundException("Nie odnaleziono dokumentu o kodzie '" + documentTypeCode + "'.");

            return documentType.IsThirdPartyContractorEnabled;
        }
    }
}
