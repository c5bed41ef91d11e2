/*
 * Describes the lock tables' SQL module with fixed values: resource namespace, module GUID,
 * description, version 1 and type HM, with no creators.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PrilaDex.WebAPI.DAL.SQLCreator.Interfaces;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking
{
    /// <summary>
    /// Tabele blokad pesymistycznych w bazie danych programu Handel (zasoby PrilaDex.WebAPI.DAL.PessimisticLocking.SQL._NNN).
    /// </summary>
    public class HMFPesimisticLockingSQLModule : ISQLModule
    {
        public string SQLFilesNamespace => "PrilaDex.WebAPI.DAL.PessimisticLocking.SQL";

        /// <summary>
        /// A new Guid is parsed from the same text on each read, so the value is equal across
        /// calls.
        /// </summary>
        public Guid ModuleGuid => new Guid("9A7B3C1E-2D4F-4E6A-8B1C-0D2E3F4A5B01");

        public string ModuleDescription => "Blokady obiektów WebAPI Handel";

        public Assembly Assembly => GetType().Assembly;

        public int DatabaseVersion => 1;

        /// <summary>
        /// Each read returns a new empty list.
        /// </summary>
        public List<ISQLCreator> Creators => new List<ISQLCreator>();

        public enumSQLModuleType Type => enumSQLModuleType.HM;
    }
}
