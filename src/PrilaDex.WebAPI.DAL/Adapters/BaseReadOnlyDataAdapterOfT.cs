/*
 * Ties a model type to its stored procedures. The constructor reads the model's
 * ClassDefinitionAttribute once, and ProcedureName turns it into
 * {Schema}.essp_{TableName}_{suffix}. The public reads pass that name to the base class, which
 * maps the result rows onto TModel by column name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using PrilaDex.WebAPI.DAL.Attributes;
using PrilaDex.WebAPI.DAL.Interfaces;
using Unity;

namespace PrilaDex.WebAPI.DAL.Adapters
{
    /// <summary>
    /// Adapter odczytu modelu <typeparamref name="TModel"/>; nazwy procedur {Schema}.essp_{TableName}_* z
    /// <see cref="ClassDefinitionAttribute"/> modelu.
    /// </summary>
    public class BaseReadOnlyDataAdapter<TModel> : BaseReadOnlyDataAdapter
    {
        public BaseReadOnlyDataAdapter(IUnityContainer unityContainer, ISQLHelper sqlHelper)
            : base(unityContainer, sqlHelper)
        {
            // The inherited lookup lets a derived model reuse a base model's table. Without any
            // attribute the table is the class name and Schema keeps its default dbo, so a model
            // Foo gives dbo.essp_Foo_RetrieveAll.
            ClassDefinition = typeof(TModel).GetCustomAttribute<ClassDefinitionAttribute>(true)
                ?? new ClassDefinitionAttribute { TableName = typeof(TModel).Name };
        }

        protected ClassDefinitionAttribute ClassDefinition { get; }

        /// <summary>Wszystkie obiekty: {Schema}.essp_{TableName}_RetrieveAll.</summary>
        public virtual List<TModel> GetList()
        {
            return GetList<TModel>(ProcedureName("RetrieveAll"), new List<SqlParameter>());
        }

        /// <summary>Obiekt o podanym kluczu: {Schema}.essp_{TableName}_Retrieve @Oid (null gdy nie istnieje).</summary>
        public virtual TModel GetObject(int oid)
        {
            var parameters = new List<SqlParameter>
            {
                new SqlParameter("@Oid", SqlDbType.Int) { Value = oid }
            };
            return GetObject(ProcedureName("Retrieve"), parameters);
        }

        protected TModel GetObject(string storedProcedureName, List<SqlParameter> parameters)
        {
            // The explicit type argument binds this call to the base generic method. Without it
            // the call would resolve to this overload and recurse.
            return GetObject<TModel>(storedProcedureName, parameters);
        }

        private string ProcedureName(string suffix)
        {
            return ClassDefinition.Schema + ".essp_" + ClassDefinition.TableName + "_" + suffix;
        }
    }
}
