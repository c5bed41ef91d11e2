/*
 * Describes the Handel (HM) database module to the module loader. Its version 1 scripts are
 * embedded resources under the HMF namespace, and a fixed GUID identifies it in the version table.
 * Creators builds a new empty list on each read, so no extra creator steps run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator
{
    /// <summary>
    /// Obiekty bazy danych WebAPI wspólne dla modułów programu Handel (zasoby PrilaDex.WebAPI.DAL.SQLCreator.SQL.HMF._NNN).
    /// </summary>
    public class HMFSQLCreatorModule : ISQLModule
    {
        public string SQLFilesNamespace => "PrilaDex.WebAPI.DAL.SQLCreator.SQL.HMF";

        public Guid ModuleGuid => new Guid("5C1D9E0A-3B0B-4C55-9C3E-7A2E4B6B1A01");

        public string ModuleDescription => "WebAPI Handel";

        public Assembly Assembly => GetType().Assembly;

        public int DatabaseVersion => 1;

        public List<ISQLCreator> Creators => new List<ISQLCreator>();

        public enumSQLModuleType Type => enumSQLModuleType.HM;
    }
}
