/*
 * Lists document types filtered by a document character value, lists the series of a document
 * type, and reports one flag of a type looked up by code. Each Get...DocumentTypes wrapper casts
 * one member of enumSupportedDocumentCharacters or enumSupportedCorrectionCharacters to int and
 * delegates to GetDocumentTypes. GetDocumentTypes reads through the lazily built
 * DocumentTypeDataAdapter and maps the entities with IDocumentTypeMapper. Series follow the same
 * read-then-map path through their own adapter and mapper.
 */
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
    /// <summary>
    /// Holds no state besides the injected adapters and mappers, so its calls do not depend on one
    /// another's order.
    /// </summary>
    public class SalesDocumentTypeService : ValidationService, ISalesDocumentTypeService
    {
        /// <summary>
        /// Both adapters are Lazy, so a call builds only the adapter it actually uses.
        /// </summary>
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

        /// <summary>
        /// The wrappers differ only in the enum member passed, so each returns exactly what
        /// GetDocumentTypes yields for that int value.
        /// </summary>
        public List<DocumentType> GetDEXDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.DEX);
        }

        public List<DocumentType> GetFVSMDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.FVSM);            
        }

        public List<DocumentType> GetFVSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.FVS);
        }

        public List<DocumentType> GetFVWDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.FVW);
        }

        public List<DocumentType> GetSKODocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.SKO);
        }

        public List<DocumentType> GetSKWDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.SKW);
        }

        public List<DocumentType> GetPARDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.PAR);
        }

        public List<DocumentType> GetSRSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.SRS);
        }

        public List<DocumentType> GetREXDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.REX);
        }

        public List<DocumentType> GetRUSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.RUS);
        }

        public List<DocumentType> GetWDTDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedDocumentCharacters.WDT);
        }

        /// <summary>
        /// From here the values come from enumSupportedCorrectionCharacters. The adapter sees only
        /// the int, so which enum a value came from is not passed on.
        /// </summary>
        public List<DocumentType> GetDXKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.DXK);
        }

        public List<DocumentType> GetPRKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.PRK);
        }

        public List<DocumentType> GetSRKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.SRK);
        }

        public List<DocumentType> GetRKSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.RKS);
        }


        public List<DocumentType> GetRXKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.RXK);
        }

        public List<DocumentType> GetFVMKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.FVMK);
        }

        public List<DocumentType> GetFKSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.FKS);
        }

        public List<DocumentType> GetFKWDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.FKW);
        }

        public List<DocumentType> GetSKKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.SKK);
        }

        public List<DocumentType> GetSKWKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.SKWK);
        }

        public List<DocumentType> GetWKSDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.WKS);
        }

        public List<DocumentType> GetWDTKDocumentTypes()
        {
            return GetDocumentTypes((int)enumSupportedCorrectionCharacters.WDTK);
        }

        /// <summary>
        /// Public, so callers may pass any character value directly. The int goes unchecked to
        /// GetListByDocumentCharacter, and the result is mapped to DocumentType view models.
        /// </summary>
        public List<DocumentType> GetDocumentTypes(int documentCharacter)
        {            
            var documentTypes = documentTypeDataAdapter.Value.GetListByDocumentCharacter(documentCharacter);
            return documentTypeMapper.Map(documentTypes);
        }

        /// <summary>
        /// documentTypeId is passed to the series adapter's GetListByDocumentTypeOid, and the
        /// series found are mapped to DocumentSeries view models.
        /// </summary>
        public List<DocumentSeries> GetDocumentSeries(int documentTypeId)
        {
            var documentSeries = documentSeriesDataAdapter.Value.GetListByDocumentTypeOid(documentTypeId);
            return documentSeriesMapper.Map(documentSeries);
        }

        /// <summary>
        /// Looks the type up by its code and returns its IsThirdPartyContractorEnabled flag.
        /// </summary>
        public bool IsThirdPartyContractorEnabledForDocumentType(string documentTypeCode)
        {
            var documentType = documentTypeDataAdapter.Value.GetByCode(documentTypeCode);
            // An unknown code throws KeyNotFoundException naming the code instead of returning
            // false. A false result therefore always means the type exists with the flag off.
            if (documentType == null)
                throw new KeyNotFoundException("Nie odnaleziono dokumentu o kodzie '" + documentTypeCode + "'.");

            return documentType.IsThirdPartyContractorEnabled;
        }
    }
}
