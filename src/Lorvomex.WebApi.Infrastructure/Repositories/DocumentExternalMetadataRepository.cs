/*
 * Reads and writes document external-metadata rows, with most lookups keyed by the pair of
 * DocumentId and DocumentType. Every method creates its own context from the factory and disposes
 * it at the end. Entities that are returned are no longer tracked, and saving goes through a
 * separate call. Saves choose insert or update per entity by its Oid: a value of zero or less
 * means the row is new. Deletes load the matching row first and remove it only if it exists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;

namespace Lorvomex.WebApi.Infrastructure.Repositories;

public class DocumentExternalMetadataRepository : IDocumentExternalMetadataRepository,
    IGenericRepository<DocumentExternalMetadataModel>
{
    private readonly IDbContextFactory<WebApiDbContext> _contextFactory;

    public DocumentExternalMetadataRepository(IDbContextFactory<WebApiDbContext> contextFactory)
    {
        _contextFactory = contextFactory;
    }

    public List<DocumentExternalMetadataModel> Get()
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return dbContext.Set<DocumentExternalMetadataModel>().ToList();
    }

    public async Task<List<DocumentExternalMetadataModel>> GetAsync(CancellationToken cancellationToken = default)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return await dbContext.Set<DocumentExternalMetadataModel>().ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Despite the name, this matches DocumentId, not the Oid key, and ignores DocumentType. If
    /// several types share a DocumentId, which row comes back is left to the database because there
    /// is no ordering. It returns null when nothing matches.
    /// </summary>
    public DocumentExternalMetadataModel GetById(int id)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return dbContext.Set<DocumentExternalMetadataModel>().FirstOrDefault(x => x.DocumentId == id);
    }

    public async Task<DocumentExternalMetadataModel> GetByIdAsync(int id,
        CancellationToken cancellationToken = default)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return await dbContext.Set<DocumentExternalMetadataModel>().FirstOrDefaultAsync(x => x.DocumentId == id, cancellationToken);
    }

    public async Task<List<DocumentExternalMetadataModel>> GetDocumentExternalByDocumentTypeAsync(int documentType,
        CancellationToken cancellationToken = default)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return await dbContext.Set<DocumentExternalMetadataModel>().Where(x => x.DocumentType == documentType)
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Returns null when no row has both values. If more than one matches, the first one the
    /// database returns is used.
    /// </summary>
    public async Task<DocumentExternalMetadataModel> GetDocumentExternalMetadataByDocumentIdAndDocumentTypeAsync(
        int documentId, int documentType, CancellationToken cancellationToken = default)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return await dbContext.Set<DocumentExternalMetadataModel>()
            .Where(x => x.DocumentId == documentId && x.DocumentType == documentType)
            .FirstOrDefaultAsync(cancellationToken);
    }

    public DocumentExternalMetadataModel GetDocumentExternalMetadataByDocumentIdAndDocumentType(int documentId,
        int documentType)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        return dbContext.Set<DocumentExternalMetadataModel>()
            .Where(x => x.DocumentId == documentId && x.DocumentType == documentType)
            .FirstOrDefault();
    }

    public async Task DeleteDocumentExternalMetadataByDocumentIdAndDocumentTypeAsync(int documentId, int documentType,
        CancellationToken cancellationToken = default)
    {
        using var context = _contextFactory.CreateDbContext();
        // SingleOrDefault throws InvalidOperationException if the pair matches more than one row,
        // so the pair is expected to be unique.
        var documentExternal = await context.Set<DocumentExternalMetadataModel>()
            .SingleOrDefaultAsync(x => x.DocumentId == documentId && x.DocumentType == documentType,
                cancellationToken);
        // A missing row is a silent no-op, so repeated deletes are harmless.
        if (documentExternal == null)
        {
            return;
        }

        // The entity was loaded by this same context, so it is already tracked and Remove issues a
        // DELETE by its key.
        context.Remove(documentExternal);
        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Sync twin of the async delete: same lookup, same uniqueness rule and same no-op when the row
    /// is absent.
    /// </summary>
    public void DeleteDocumentExternalMetadataByDocumentIdAndDocumentType(int documentId, int documentType)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        var documentExternal = dbContext.Set<DocumentExternalMetadataModel>()
            .SingleOrDefault(x => x.DocumentId == documentId && x.DocumentType == documentType);
        if (documentExternal == null)
        {
            return;
        }

        dbContext.Remove(documentExternal);
        dbContext.SaveChanges();
    }

    public async Task SaveOrUpdateObjectAsync(DocumentExternalMetadataModel documentExternalMetadataModel,
        CancellationToken cancellationToken = default)
    {
        using var context = _contextFactory.CreateDbContext();
        // For example, Oid 0 or -1 inserts and the database assigns the key, while Oid 42 becomes
        // an UPDATE. Update marks every property modified, so all columns are written. If no row
        // with that Oid exists, EF Core's affected-row check makes SaveChanges throw
        // DbUpdateConcurrencyException.
        if (documentExternalMetadataModel.Oid <= 0)
        {
            await context.AddAsync(documentExternalMetadataModel, cancellationToken);
        }
        else
        {
            context.Update(documentExternalMetadataModel);
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Sync twin of SaveOrUpdateObjectAsync with the same Oid rule.
    /// </summary>
    public void SaveOrUpdateObject(DocumentExternalMetadataModel documentExternalMetadataModel)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        if (documentExternalMetadataModel.Oid <= 0)
        {
            dbContext.Add(documentExternalMetadataModel);
        }
        else
        {
            dbContext.Update(documentExternalMetadataModel);
        }

        dbContext.SaveChanges();
    }

    /// <summary>
    /// Every item is staged in one context and written by a single SaveChanges, which EF Core runs
    /// in one transaction. If one item fails, none are stored. An empty sequence saves nothing.
    /// </summary>
    public async Task SaveOrUpdateObjectsAsync(
        IEnumerable<DocumentExternalMetadataModel> documentExternalMetadataModels, CancellationToken cancellationToken = default)
    {
        using var context = _contextFactory.CreateDbContext();
        foreach (var item in documentExternalMetadataModels)
        {
            // The insert/update choice is made per item, so one batch may mix new and existing
            // rows.
            if (item.Oid <= 0)
            {
                await context.AddAsync(item, cancellationToken);
            }
            else
            {
                context.Update(item);
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Sync twin of SaveOrUpdateObjectsAsync: one context, one transactional SaveChanges.
    /// </summary>
    public void SaveOrUpdateObjects(IEnumerable<DocumentExternalMetadataModel> documentExternalMetadataModels)
    {
        using var dbContext = _contextFactory.CreateDbContext();
        foreach (var item in documentExternalMetadataModels)
        {
            if (item.Oid <= 0)
            {
                dbContext.Add(item);
            }
            else
            {
                dbContext.Update(item);
            }
        }

        dbContext.SaveChanges();
    }
}
