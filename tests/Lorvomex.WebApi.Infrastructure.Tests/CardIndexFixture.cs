/*
 * Builds the Unity container that the card-index tests resolve from, with infrastructure services
 * registered as the program registers them. A definition file is written under a fresh temporary
 * install folder. The settings provider points the services at that folder, and the repository
 * supplies two custom fields. The builder therefore sees Id, Name and Price from the file plus
 * Color and Time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Lorvomex.WebApi.Domain.DTOs;
using Lorvomex.WebApi.Domain.Repositories;
using Lorvomex.WebApi.Infrastructure;
using PrilaDex.WebAPI.Base.Interfaces;
using PrilaDex.WebAPI.Base.Objects;
using Unity;

namespace Lorvomex.WebApi.Infrastructure.Tests
{
    /// <summary>
    /// Kontener jak w programie (AddMemoryCache + RegisterInfrastructureServices) z definicją kartoteki
    /// w folderze instalacji SERP; w miejsce bazy: pola własne i parametr GUK z <see cref="FakeCardIndexRepository"/>.
    /// </summary>
    internal static class CardIndexFixture
    {
        /// <summary>
        /// Defines the columns the builder accepts besides the custom fields; each FieldTypeName
        /// decides the SqlDbType of that column's parameters.
        /// </summary>
        public const string Xml = @"<CardIndexDefinition>
  <ShemaName>HM</ShemaName>
  <TableName>ProductsCardIndexView</TableName>
  <AlternateTableName>ProductsCardIndexAltView</AlternateTableName>
  <ColumnDescriptions>
    <ColumnDescriptionDTO><FieldName>Id</FieldName><FieldTypeName>System.Int32</FieldTypeName></ColumnDescriptionDTO>
    <ColumnDescriptionDTO><FieldName>Name</FieldName><FieldTypeName>System.String</FieldTypeName></ColumnDescriptionDTO>
    <ColumnDescriptionDTO><FieldName>Price</FieldName><FieldTypeName>System.Decimal</FieldTypeName></ColumnDescriptionDTO>
  </ColumnDescriptions>
</CardIndexDefinition>";

        /// <summary>
        /// Each call writes its own copy of the definition, named after Products'
        /// CardIndexDefinitionFileName, into a Resources folder under a new GUID directory, so
        /// containers built by different tests never share a file.
        /// </summary>
        public static IUnityContainer Create()
        {
            var serpDir = Path.Combine(Path.GetTempPath(), "cardindex-" + Guid.NewGuid().ToString("N"), "serp");
            var file = Path.Combine(serpDir, "Resources", CardIndexMetadataModel.Products.CardIndexDefinitionFileName + ".xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, Xml);

            var container = new UnityContainer();
            // The fakes are registered after RegisterInfrastructureServices, so in Unity they
            // replace any default registration of these interfaces made there.
            container.AddMemoryCache();
            container.RegisterInfrastructureServices();
            container.RegisterInstance<ISettingsProvider>(new FakeSettingsProvider(serpDir));
            container.RegisterInstance<ICardIndexRepository>(new FakeCardIndexRepository());
            return container;
        }
    }

    internal class FakeCardIndexRepository : ICardIndexRepository
    {
        /// <summary>
        /// Builds a new list on each call, so a caller that changes it does not affect later calls;
        /// Color is a string field and Time a TimeSpan field.
        /// </summary>
        private static List<CardIndexCustomFieldsDefinitionModel> Fields() => new List<CardIndexCustomFieldsDefinitionModel>
        {
            new CardIndexCustomFieldsDefinitionModel { ColumnName = "CF_Color", Symbol = "Color", Type = "System.String" },
            new CardIndexCustomFieldsDefinitionModel { ColumnName = "CF_Time", Symbol = "Time", Type = "System.TimeSpan" },
        };

        public IList<CardIndexCustomFieldsDefinitionModel> GetCustomFieldsForCardIndex(CardIndexMetadataModel model) => Fields();
        public Task<List<CardIndexCustomFieldsDefinitionModel>> GetCustomFieldsForCardIndexAsync(CardIndexMetadataModel model, CancellationToken cancellationToken = default) => Task.FromResult(Fields());
        /// <summary>
        /// GUK is reported as on by both the sync and the async form.
        /// </summary>
        public bool UseGUKInCardIndex() => true;
        public Task<bool> UseGUKInCardIndexAsync(CancellationToken cancellationToken = default) => Task.FromResult(true);
    }

    /// <summary>
    /// Answers only the install-folder lookup; every other member throws NotSupportedException, so
    /// a test that reaches one fails instead of reading a default.
    /// </summary>
    internal class FakeSettingsProvider : ISettingsProvider
    {
        private readonly string _serpDir;
        public FakeSettingsProvider(string serpDir) { _serpDir = serpDir; }

        /// <summary>
        /// Returns the temporary folder only for module HMF with key LorvomexSerpInstallDir, and
        /// null for any other pair.
        /// </summary>
        public string GetString(string module, string key) => module == "HMF" && key == "LorvomexSerpInstallDir" ? _serpDir : null;

        public List<string> GetList(string key) => throw new NotSupportedException();
        public string GetString(string key) => throw new NotSupportedException();
        public int GetInt(string key, int? defaultValue = null) => throw new NotSupportedException();
        public int GetInt(string module, string key, int? defaultValue = null) => throw new NotSupportedException();
        public decimal GetDecimal(string key, decimal? defaultValue = null) => throw new NotSupportedException();
        public decimal GetDecimal(string module, string key, decimal? defaultValue = null) => throw new NotSupportedException();
        public DateTime GetDateTime(string key, DateTime? defaultValue = null) => throw new NotSupportedException();
        public DateTime GetDateTime(string module, string key, DateTime? defaultValue = null) => throw new NotSupportedException();
        public bool GetBool(string key, bool? defaultValue = null) => throw new NotSupportedException();
        public bool GetBool(string module, string key, bool? defaultValue = null) => throw new NotSupportedException();
        public bool TryGetString(string key, out string value) => throw new NotSupportedException();
        public bool TryGetString(string module, string key, out string value) => throw new NotSupportedException();
        public List<UserInformation> GetUserInformations(string module) => throw new NotSupportedException();
        public int GetNumberOfRegisteredUsers(string module) => throw new NotSupportedException();
        public List<FeatureFlag> GetFeatureFlagsConfiguration() => throw new NotSupportedException();
        public T GetValue<T>(string key, string module) => throw new NotSupportedException();
        public IEnumerable<(string key, T value)> GetModuleValues<T>(string module) => throw new NotSupportedException();
    }
}
