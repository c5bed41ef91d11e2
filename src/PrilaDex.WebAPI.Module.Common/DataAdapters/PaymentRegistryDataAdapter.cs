/*
 * Reads payment registries linked to a bank account number by calling a stored procedure through
 * the inherited GetList, with the procedure name built from the model's class definition.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using PrilaDex.WebAPI.DAL.Adapters;
using PrilaDex.WebAPI.DAL.Interfaces;
using PrilaDex.WebAPI.Module.Common.Models;
using Unity;

namespace PrilaDex.WebAPI.Module.Common.DataAdapters
{
    /// <summary>
    /// Rejestry płatności.
    /// </summary>
    public class PaymentRegistryDataAdapter : BaseReadOnlyDataAdapter<PaymentRegistryModel>
    {
        public PaymentRegistryDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper) : base(unityContainer, sqlHelper) { }

        public List<PaymentRegistryModel> GetListByAccountNumber(string accountNumber)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@AccountNumber", SqlDbType.NVarChar) { Value = accountNumber });
            // With schema S and table T, the call goes to S.essp_T_RetrieveByAccountNumber, and
            // the account number is its only parameter, sent as NVarChar.
            return GetList<PaymentRegistryModel>(ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_RetrieveByAccountNumber", parameters);
        }
    }
}
