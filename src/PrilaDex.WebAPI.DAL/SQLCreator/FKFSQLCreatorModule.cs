/*
 * Describes a SQL module of type FK with fixed values: resource namespace, module GUID,
 * description and version 1, with no creators.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.SQLCreator
{
    /// <summary>
    /// Obiekty bazy danych WebAPI wspólne dla modułów programu Finanse i Księgowość (zasoby PrilaDex.WebAPI.DAL.SQLCreator.SQL.FKF._NNN).
    /// </summary>
    public class FKFSQLCreatorModule : ISQLModule
    {
        public string SQLFilesNamespace => "PrilaDex.WebAPI.DAL.SQLCreator.SQL.FKF";

        /// <summary>
        /// Parsed from the same text on each read, so the value is equal across calls.
        /// </summary>
        public Guid ModuleGuid => new Guid("5C1D9E0A-3B0B-4C55-9C3E-7A2E4B6B1A02");

        public string ModuleDescription => "WebAPI Finanse i Księgowość";

        public Assembly Assembly => GetType().Assembly;

        public int DatabaseVersion => 1;

        /// <summary>
        /// Each read returns a new empty list.
        /// </summary>
        public List<ISQLCreator> Creators => new List<ISQLCreator>();

        public enumSQLModuleType Type => enumSQLModuleType.FK;
    }
}
