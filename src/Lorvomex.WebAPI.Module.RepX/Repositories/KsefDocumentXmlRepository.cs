/*
 * Stores the KSeF XML of each document in encrypted form, one row per DocumentId, together with a
 * Base64 SHA-256 hash of the plain UTF-8 bytes. The reading methods decrypt the XML. The save
 * method compares hashes and skips the write when the content has not changed. Every method opens
 * its own context. The document data and the document number are read with a stored procedure and
 * a plain SQL command. The two removal methods delete a stored XML only while its document has
 * neither numberKsef nor guidEarch set.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using PrilaDex.Common.Interfaces.Cryptography;
using PrilaDex.Handel.Interfaces.DTO.Ksef;
using PrilaDex.Handel.Interfaces.Repositories;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebAPI.Module.RepX.Models;
using Lorvomex.WebAPI.Module.RepX.Models.DTO;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using AutoMapper;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
  public class KsefDocumentXmlRepository : IKsefDocumentXmlRepository
  {
    private readonly IDbContextFactory<WebApiDbContext> _dbContextFactory;
    private readonly ISymmetricCryptographyService _cryptographyService;
    private readonly IMapper _mapper;
    public KsefDocumentXmlRepository(IDbContextFactory<WebApiDbContext> dbContextFactory, ISymmetricCryptographyService cryptographyService, IMapper mapper)
    {
      _dbContextFactory = dbContextFactory;
      _cryptographyService = cryptographyService;
      _mapper = mapper;
    }

    public string GetDocumentXml(int documentId)
    {
      var bytes = GetDocumentXmlBytes(documentId);
      if (bytes == null)
        return null;

      // The bytes are decoded as UTF-8, which matches the encoding that SaveDocumentXml uses
      // before it encrypts.
      return Encoding.UTF8.GetString(bytes);
    }

        public byte[] GetDocumentXmlBytes(int documentId)
        {
            using var dbContext = _dbContextFactory.CreateDbContext();
            var ksef = dbContext.Set<KsefDocumentXmlEntity>().Where(x => x.DocumentId == documentId).FirstOrDefault();
            // A null result means that no row exists for the document. A found row always has its
            // Xml passed to Decrypt.
            return ksef != null ? _cryptographyService.Decrypt(ksef.Xml) : null;
        }

    public string GetDocumentHash(int documentId)
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var ksef = dbContext.Set<KsefDocumentXmlEntity>().Where(x => x.DocumentId == documentId).FirstOrDefault();
      return ksef?.Hash;
    }

    public void SaveDocumentXml(int documentId, string xmlContent, string sellerNip, string contextNip, short schemaVersion)
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var ksef = dbContext.Set<KsefDocumentXmlEntity>().Where(x => x.DocumentId == documentId).FirstOrDefault();
      // Null content gives null bytes. ComputeXmlHash then returns a null hash for it, as it does
      // for an empty string.
      byte[] xmlBytes = xmlContent != null ? Encoding.UTF8.GetBytes(xmlContent) : null;
      // The hash is taken over the plain bytes before they are encrypted, so it can be compared
      // with the stored Hash without decrypting anything.
      string newHash = ComputeXmlHash(xmlBytes);

      // Only save if document doesn't exist or hash has changed
      if (ksef?.Hash == newHash)
        return; // No change in XML, skip save
      xmlBytes = _cryptographyService.Encrypt(xmlBytes);

      if (ksef != null)
      {
        // The entity loaded above is tracked by this context, so the SaveChanges call below writes
        // these changes as an UPDATE.
        ksef.Xml = xmlBytes;
        ksef.SchemaVersion = schemaVersion;
        ksef.Hash = newHash;
        ksef.SellerNip = sellerNip;
        ksef.ContextNip = contextNip;
      }
      else
      {
        ksef = new KsefDocumentXmlEntity
        {
          DocumentId = documentId,
          Xml = xmlBytes,
          SchemaVersion = schemaVersion,
          Hash = newHash,
          SellerNip = sellerNip,
          ContextNip = contextNip
        };
        dbContext.Set<KsefDocumentXmlEntity>().Add(ksef);
      }
      dbContext.SaveChanges();
    }

    private string ComputeXmlHash(byte[] xmlBytes)
    {
      // The hash is null for null or empty input, so all empty content shares one "no hash" value.
      if (xmlBytes == null || xmlBytes.Length == 0)
        return null;
      using var sha256 = SHA256.Create();
      var hashBytes = sha256.ComputeHash(xmlBytes);
      // SHA-256 produces 32 bytes, which are written as a 44-character Base64 string.
      return Convert.ToBase64String(hashBytes);
    }

    public KsefDocumentDTO GetDocument(int documentId)
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var sqlParams = new List<SqlParameter>
      {
        new SqlParameter { ParameterName = "@id", Value = documentId }
      };

      // EF Core cannot compose further query operators over an EXEC statement. AsEnumerable makes
      // FirstOrDefault run in memory over the rows that the procedure returns.
      var doc = dbContext
        .Set<KsefDocument>()
        .FromSqlRaw(@"exec [HM].[KsefGetDocument] @id", sqlParams.ToArray())
        .AsEnumerable()
        .FirstOrDefault();

      return _mapper.Map<KsefDocumentDTO>(doc);
    }

    public string GetDocumentNumber(int documentId)
    {
      var sqlParams = new List<SqlParameter>
      {
        new SqlParameter { ParameterName = "@id", Value = documentId }
      };

      using var dbContext = _dbContextFactory.CreateDbContext();
      // The command uses the context's own connection, which must be opened explicitly before
      // ExecuteScalar runs. The finally block closes it again, even when the query throws.
      using var command = dbContext.Database.GetDbConnection().CreateCommand();

      command.CommandText = "SELECT TOP 1 kod FROM [HM].[DK] WHERE ID = @id";
      command.Parameters.AddRange(sqlParams.ToArray());

      dbContext.Database.OpenConnection();
      try
      {
        var result = command.ExecuteScalar();
        // The "as string" cast gives null when no row matches, because ExecuteScalar returns null.
        // It also gives null for a DBNull value or a value that is not a string.
        return result as string;
      }
      finally
      {
        dbContext.Database.CloseConnection();
      }
    }
    

    public bool Exists(int documentId)
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var ksef = dbContext.Set<KsefDocumentXmlEntity>().Where(x => x.DocumentId == documentId).FirstOrDefault();
      // The result is true only when a row exists and its Xml column is not null.
      return ksef?.Xml != null;
    }

    public void RemoveByDocumentId(int documentId)
    {
      var sqlParams = new List<SqlParameter>
      {
        new SqlParameter { ParameterName = "@id", Value = documentId },
      };
      using var dbContext = _dbContextFactory.CreateDbContext();
      // The join to dk restricts the delete to documents that have no numberKsef and no guidEarch.
      // For any other document, no row is deleted and no error is raised.
      dbContext.Database.ExecuteSqlRaw(@"DELETE ksef
                        FROM [hm].[Ksef_DocumentXmls] ksef
                        JOIN [hm].[dk] dk ON dk.[id] = ksef.[DocumentId]
                        WHERE dk.[id] = @id AND dk.[numberKsef] IS NULL AND dk.[guidEarch] IS NULL", sqlParams.ToArray());
    }

    public void RemoveByPositionId(int positionId)
    {
      var sqlParams = new List<SqlParameter>
      {
        new SqlParameter { ParameterName = "@id", Value = positionId },
      };
      using var dbContext = _dbContextFactory.CreateDbContext();
      // The position is resolved to its parent document through dp.super. The same rule applies
      // here: the delete happens only while that document has no numberKsef and no guidEarch.
      dbContext.Database.ExecuteSqlRaw(@"DELETE ksef
                        FROM [hm].[Ksef_DocumentXmls] ksef
                        JOIN [hm].[dk] dk ON dk.[id] = ksef.[DocumentId]
                        JOIN [hm].[dp] dp ON dp.[super] = dk.[id]
                        WHERE dp.[id] = @id AND dk.[numberKsef] IS NULL AND dk.[guidEarch] IS NULL", sqlParams.ToArray());
    }
  }
}
