/*
 * Reads KSeF certificates and their user assignments from the Entity Framework context. Each
 * method creates its own context from the factory, and the context is disposed when the method
 * returns. Certificate rows are mapped to DTOs with AutoMapper and then decrypted in place before
 * they are returned. The methods that add, update or delete records throw NotSupportedException.
 */
using Microsoft.EntityFrameworkCore;
using PrilaDex.Common.Business.Interfaces.KsefCertificates;
using PrilaDex.Common.Business.Interfaces.KsefCertificates.DTO;
using PrilaDex.Common.Interfaces.Cryptography;
using PrilaDex.WebAPI;
using Lorvomex.WebApi.Infrastructure;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebAPI.Module.RepX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
  public class KsefCertificatesRepository : IKsefCertificatesRepository
  {
    private readonly ISymmetricCryptographyService _cryptographyService;
    private readonly IDbContextFactory<WebApiDbContext> _dbContextFactory;
    private readonly IMapper _mapper;

    public KsefCertificatesRepository(ISymmetricCryptographyService cryptographyService, IDbContextFactory<WebApiDbContext> dbContextFactory, IMapper mapper)
    {
      _cryptographyService = cryptographyService;
      _dbContextFactory = dbContextFactory;
      _mapper = mapper;
    }

    public List<KsefCertificateDTO> GetAllCertificates()
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var res = dbContext.Set<KsefCertificate>().ToList();
      var map = _mapper.Map<List<KsefCertificateDTO>>(res);
      // Decryption runs on the mapped DTOs, not on the tracked entities. The returned CrtData and
      // KeyData hold plain bytes, and the entities are left as they were loaded.
      return DecryptCertificates(map);
    }

    private List<KsefCertificateDTO> DecryptCertificates(List<KsefCertificateDTO> certificates)
    {
      // A null or empty list is returned as it was given, without calling the cryptography
      // service.
      if (certificates == null || certificates.Count == 0)
        return certificates;

      foreach (var cert in certificates)
      {
        if (cert is null)
          continue;

        // A null or zero-length array is left unchanged and is never passed to Decrypt. Each field
        // is checked on its own, so a certificate can have one field decrypted and not the other.
        if (cert.CrtData != null && cert.CrtData.Length > 0)
          cert.CrtData = _cryptographyService.Decrypt(cert.CrtData);

        if (cert.KeyData != null && cert.KeyData.Length > 0)
          cert.KeyData = _cryptographyService.Decrypt(cert.KeyData);
      }
      return certificates;
    }

    public void AddRange(IEnumerable<KsefCertificateDTO> certificates)
    {
      throw new System.NotSupportedException();
    }

    public void UpdateRangeById(IEnumerable<KsefCertificateDTO> certificates)
    {
      throw new System.NotSupportedException();
    }

    public void DeleteByIds(IEnumerable<int> ids)
    {
      throw new System.NotSupportedException();
    }

    public List<KsefCertificatesUserDTO> GetAllUserIdsForCertificates()
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      var res = dbContext.Set<KsefCertificatesUser>().ToList();
      return _mapper.Map<List<KsefCertificatesUserDTO>>(res);
    }

    public int? GetCertificateIdForUser(int userId)
    {
      using var dbContext = _dbContextFactory.CreateDbContext();
      // The cast to int? makes FirstOrDefault return null when the user has no assignment row,
      // instead of 0. No ordering is applied, so if a user has several rows, the one returned is
      // whichever the database gives first.
      return dbContext.Set<KsefCertificatesUser>().Where(x => x.UserId == userId).Select(x => (int?)x.CertificateId).FirstOrDefault();
    }

    public void UpdateKsefCertificatesUsers(IEnumerable<KsefCertificatesUsersUpdate> updates)
    {
      throw new System.NotSupportedException();
    }
  }
}
