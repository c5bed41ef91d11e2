using System;
using System.Collections.Generic;
using System.Reflection;

namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Moduł posiadający obiekty w bazie danych. Skrypty wersji N są zasobami zestawu <see cref="Assembly"/>
    /// o nazwach {SQLFilesNamespace}._NNN.*
    /// </summary>
    public interface ISQLModule
    {
        string SQLFilesNamespace { get; }

        Guid ModuleGuid { get; }

        string ModuleDescription { get; }

        Assembly Assembly { get; }

        /// <summary>Wersja bazy danych wymagana przez moduł.</summary>
        int DatabaseVersion { get; }

        List<ISQLCreator> Creators { get; }

        enumSQLModuleType Type { get; }
    }
}
