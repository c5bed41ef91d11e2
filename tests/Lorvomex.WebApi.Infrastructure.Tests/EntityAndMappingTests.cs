/*
 * Checks the EF Core value converters and the repository registrations, using EF Core's in-memory
 * provider in place of SQL Server. One test seeds warehouse documents through the pooled context
 * factory and reads them back as list elements mapped by the registered AutoMapper profiles.
 * Another reads the GUK setting through the sync and async methods of the card-index repository.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvomex.WebApi.Domain.Interfaces;
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure.DatabaseModels;
using Lorvomex.WebApi.Infrastructure.DbContextFactory;
using Lorvomex.WebApi.Infrastructure.Services;
using Microsoft.EntityFrameworkCore;
using PrilaDex.WebAPI.Interface.Enums;
using PrilaDex.WebAPI.Interface.Warehouse.ViewModels;
using Unity;
using Unity.Injection;
using Xunit;

namespace Lorvomex.WebApi.Infrastructure.Tests
{
    public class EntityAndMappingTests
    {
        [Fact]
        public void CommonEntityValueConverters_BothDirections()
        {
            var toShort = CommonEntityValueConverters.IntToSmallintConverter;
            var toFloat = CommonEntityValueConverters.DecimalToFloatConverter;
            var boolShort = CommonEntityValueConverters.BoolToSmallintConverter;

            // int to smallint keeps the sign, decimal to float carries 12.25 exactly, and bool is
            // stored as 1 or 0.
            Assert.Equal((short)-12, toShort.ConvertToProvider(-12));
            Assert.Equal(300, toShort.ConvertFromProvider((short)300));
            Assert.Equal(12.25d, toFloat.ConvertToProvider(12.25m));
            Assert.Equal(0.5m, toFloat.ConvertFromProvider(0.5d));
            Assert.Equal((short)1, boolShort.ConvertToProvider(true));
            Assert.Equal((short)0, boolShort.ConvertToProvider(false));
            // A smallint of 2 reads as true, so reading does not require exactly 1.
            Assert.Equal(true, boolShort.ConvertFromProvider((short)2));
            Assert.Equal(false, boolShort.ConvertFromProvider((short)0));
        }

        [Fact]
        public void WarehouseDocuments_FromPooledContext_MappedByRegisteredProfiles()
        {
            // rejestracje jak w programie; baza: EF Core InMemory w miejsce UseSqlServer
            var options = new DbContextOptionsBuilder<WebApiDbContext>().UseInMemoryDatabase("mg-" + System.Guid.NewGuid()).Options;
            var container = new UnityContainer();
            container.RegisterAutoMapperConfigurationExpression().RegisterAutoMapper().AddMemoryCache();
            // Pool size 128 is the second constructor argument after the in-memory options, whose
            // database name holds a new GUID so tests do not share data.
            container.RegisterSingleton<PooledDbContextFactory>(new InjectionConstructor(options, 128));
            container.RegisterType<IDbContextFactory<WebApiDbContext>, PooledDbContextFactory>();
            container.RegisterRepositories();

            var factory = container.Resolve<IDbContextFactory<WebApiDbContext>>();
            using (var context = factory.CreateDbContext())
            {
                // Oid 2 is the subtype 74 document with Canceled and Buffer set; Oid 3 has type
                // 202.
                context.AddRange(
                    new WarehouseDocumentModel { Oid = 2, type = 201, Subtyp = 74, DocumentNumber = "WZK 1", Canceled = 1, Buffer = 1, NetValue = 100.5, DocumentValue = 120, WarehouseOid = 3 },
                    new WarehouseDocumentModel { Oid = 1, type = 201, Subtyp = 1, DocumentNumber = "PZ 1", NetValue = 10, IncomeValue = 10 },
                    new WarehouseDocumentModel { Oid = 3, type = 202, Subtyp = 1, DocumentNumber = "FZ 1" });
                context.SaveChanges();
            }

            // Get runs the repository query and maps each row through the registered profiles.
            var list = container.Resolve<IGenericRepository<WarehouseDocumentListElement>>().Get();

            // Only type 201 documents come back, so FZ 1 (type 202) is left out.
            Assert.Equal(new[] { "PZ 1", "WZK 1" }, list.Select(x => x.DocumentNumber));
            var correction = list[1];
            // Oid maps to Id, Canceled 1 to enumCancelationType.Canceled, Buffer 1 to true and
            // WarehouseOid to WarehouseId.
            Assert.Equal(2, correction.Id);
            Assert.Equal(enumCancelationType.Canceled, correction.Canceled);
            Assert.True(correction.Buffer);
            Assert.Equal(3, correction.WarehouseId);
            // The subtype 74 document's amounts come back negated, 100.5 to -100.5 and 120 to
            // -120, while the subtype 1 document keeps 10 and 10.
            Assert.Equal(new[] { -100.5m, -120m }, new[] { correction.NetValue, correction.DocumentValue });
            Assert.Equal(new[] { 10m, 10m }, new[] { list[0].NetValue, list[0].IncomeValue });

            // kontekst wraca do puli i da się go pobrać ponownie
            using (var context = factory.CreateDbContext())
                Assert.Equal(3, context.Set<WarehouseDocumentModel>().Count());
        }

        [Fact]
        public void CardIndexGukParameter_ReadSyncThenAsync_FromOneCacheEntry()
        {
            var options = new DbContextOptionsBuilder<WebApiDbContext>().UseInMemoryDatabase("guk-" + System.Guid.NewGuid()).Options;
            var container = new UnityContainer();
            container.AddMemoryCache();
            container.RegisterSingleton<PooledDbContextFactory>(new InjectionConstructor(options, 128));
            container.RegisterType<IDbContextFactory<WebApiDbContext>, PooledDbContextFactory>();
            container.RegisterRepositories();
            // The in-memory database is empty, so both reads find no stored setting.
            var repository = container.Resolve<ICardIndexRepository>();

            // bez parametru pracy GUK jest używany; odczyt synchroniczny i asynchroniczny dzielą wpis pamięci podręcznej
            Assert.True(repository.UseGUKInCardIndex());
            Assert.True(repository.UseGUKInCardIndexAsync().Result);
        }
    }
}
