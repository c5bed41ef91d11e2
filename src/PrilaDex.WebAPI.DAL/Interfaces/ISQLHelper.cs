using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace PrilaDex.WebAPI.DAL.Interfaces
{
    /// <summary>
    /// Wykonywanie procedur składowanych i poleceń SQL na bazie danych modułu.
    /// </summary>
    public interface ISQLHelper
    {
        /// <summary>Wykonuje polecenie tekstowe (wsad SQL).</summary>
        void ExecuteCommand(string sqlText);

        /// <summary>Wykonuje procedurę składowaną.</summary>
        void ExecuteSP(string procedureName, List<SqlParameter> parameters);

        /// <summary>Wykonuje procedurę składowaną i zwraca wynik skalarny jako int (0 gdy brak).</summary>
        int ExecuteSPInt(string procedureName);

        /// <summary>Wykonuje procedurę składowaną i zwraca wynik skalarny jako int (0 gdy brak).</summary>
        int ExecuteSPInt(string procedureName, List<SqlParameter> parameters);

        /// <summary>Wykonuje procedurę składowaną i zwraca wynik skalarny jako tekst.</summary>
        string ExecuteSPString(string procedureName, List<SqlParameter> parameters);

        /// <summary>Wynik procedury składowanej jako DataSet z tabelą o podanej nazwie.</summary>
        DataSet GetDataSet(string procedureName, string tableName);

        /// <summary>Wynik procedury składowanej z parametrami jako DataSet z tabelą o podanej nazwie.</summary>
        DataSet GetDataSet(string procedureName, List<SqlParameter> parameters, string tableName);

        /// <summary>Wynik polecenia tekstowego (wsadu SQL) jako DataSet z tabelą o podanej nazwie.</summary>
        DataSet GetDataSetCommand(string sqlText, string tableName);
    }
}
