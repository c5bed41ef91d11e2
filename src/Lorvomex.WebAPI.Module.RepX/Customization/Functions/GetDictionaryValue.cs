/*
 * Report function that returns one property of a dictionary element, found by matching a key
 * property against the given id. The dictionary service is resolved from the container on each
 * call. IsTradeDictionary chooses between trade and common retrieval, and GetTradeDictionaryValue
 * overrides it. Errors come back as text rather than exceptions.
 */
using DevExpress.XtraReports.Expressions;
using Lorvomex.WebAPI.Module.RepX.Services;
using System;
using Unity;
using Unity.Resolution;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class GetDictionaryValue : ReportCustomFunctionOperatorBase
    {
        private readonly IUnityContainer unityContainer;

        public GetDictionaryValue(IUnityContainer unityContainer)
        {
            this.unityContainer = unityContainer;
        }

        /// <summary>
        /// Hook that selects the trade retrieval method; GetTradeDictionaryValue returns true here.
        /// </summary>
        protected virtual bool IsTradeDictionary => false;

        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 2;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 4;

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            string id = operands?.Length > 0 ? operands[0]?.ToString() : null;
            // An empty id, or a numeric id of zero or less, returns an empty string. A non-numeric
            // id such as "A1" is not rejected and is looked up as text.
            if (string.IsNullOrEmpty(id) || (int.TryParse(id, out int elementId) && elementId <= 0))
                return string.Empty;

            string dictionaryName = operands?.Length > 1 ? operands[1]?.ToString() : null;
            if (string.IsNullOrEmpty(dictionaryName))
                return "Nieprawidłowa nazwa słownika";

            // When the optional operands are missing or empty, the value is read from Shortcut and
            // matched on Id.
            string propertyName = operands?.Length > 2 ? operands[2]?.ToString() : null;
            if (string.IsNullOrEmpty(propertyName))
                propertyName = "Shortcut";

            string idPropertyName = operands?.Length > 3 ? operands[3]?.ToString() : null;
            if (string.IsNullOrEmpty(idPropertyName))
                idPropertyName = "Id";

            try
            {
                // Resolved on every evaluation rather than in the constructor. A failure to
                // resolve or to retrieve is caught and returned as the exception message.
                var svc = unityContainer.Resolve<IDictionaryElementService>();
                if (IsTradeDictionary)
                {
                    return svc.RetrieveTradeDictionaryElement(dictionaryName, id, idPropertyName, propertyName);
                }

                return svc.RetrieveDictionaryElement(dictionaryName, id, idPropertyName, propertyName);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(string elementId, string dictionaryName, string valuePropertyName = 'Shortcut', string idPropertyName = 'Id')\r\nZwraca wartość pola z elementu słownika 'dictionaryName' wskazanego przez identyfikator 'elementId'.\r\nParametr 'valuePropertyName' wskazuje na propecję w elemencie słownika, która jest zwracana z funkcji. Domyślną wartością jest 'Shortcut'.\r\nParametr 'idPropertyName' wskazuje na propecję w elemencie słownika, która jest kluczem wyszukiwania w funkcji. Domyślną wartością jest 'Id'.\r\n{DictionaryDescription}";

        /// <summary>
        /// Appended to Description so each variant states where its dictionary is defined.
        /// </summary>
        protected virtual string DictionaryDescription => "Słownik zdefiniowany jest w obszarze wspólnym.";

        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetDictionaryValue";
    }
}
