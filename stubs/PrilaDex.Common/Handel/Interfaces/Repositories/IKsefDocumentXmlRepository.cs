// Stand-in for PrilaDex.Handel (maker's ERP library, not served): repository of the KSeF XML of documents.
using PrilaDex.Handel.Interfaces.DTO.Ksef;

namespace PrilaDex.Handel.Interfaces.Repositories
{
    public interface IKsefDocumentXmlRepository
    {
        string GetDocumentXml(int documentId);
        byte[] GetDocumentXmlBytes(int documentId);
        string GetDocumentHash(int documentId);
        void SaveDocumentXml(int documentId, string xmlContent, string sellerNip, string contextNip, short schemaVersion);
        KsefDocumentDTO GetDocument(int documentId);
        string GetDocumentNumber(int documentId);
        bool Exists(int documentId);
        void RemoveByDocumentId(int documentId);
        void RemoveByPositionId(int positionId);
    }
}
