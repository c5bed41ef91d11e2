using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.DAL.SQLCreator.Objects;
using Unity;

namespace PrilaDex.WebAPI.DAL.SQLCreator.DataAdapters
{
    /// <summary>
    /// Użytkownicy programu (operatorzy) w bazie danych modułu.
    /// </summary>
    public class UserDataAdapter : BaseReadOnlyDataAdapter<UserModel>
    {
        public UserDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
        }

        /// <summary>Identyfikator użytkownika o podanym loginie (0 gdy nie istnieje).</summary>
        public int GetUserIdByLoginName(string loginName)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@LoginName", SqlDbType.NVarChar) { Value = loginName }
            };
            string procedureName = ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveOidByLoginName";
            return SQLHelper.ExecuteSPInt(procedureName, parameters);
        }

        /// <summary>Użytkownik o podanym identyfikatorze (null gdy nie istnieje).</summary>
        public UserModel GetUserById(int userId)
        {
            return GetObject(userId);
        }
    }
}
