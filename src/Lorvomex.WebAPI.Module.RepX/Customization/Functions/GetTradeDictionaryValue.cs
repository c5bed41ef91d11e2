/*
 * Variant of GetDictionaryValue for trade dictionaries: it keeps all operand handling and changes
 * only the retrieval method, the description suffix and the name.
 */
using Lorvomex.WebAPI.Module.RepX.Services;
using Unity;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    internal class GetTradeDictionaryValue : GetDictionaryValue
    {
        public GetTradeDictionaryValue(IUnityContainer unityContainer) : base(unityContainer)
        {
        }

        protected override bool IsTradeDictionary => true;

        protected override string DictionaryDescription => "Słownik zdefiniowany jest w obszarze handlowym.";

        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetTradeDictionaryValue";
    }
}
