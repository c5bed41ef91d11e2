/*
 * Contract for resolving a single dictionary element as a string; each method takes a dictionary
 * code, an id, and the names of the id and value properties, with a separate method for trade
 * dictionaries.
 */
namespace Lorvomex.WebAPI.Module.RepX.Services
{
	public interface IDictionaryElementService
	{
		string RetrieveDictionaryElement(string dictionaryCode, string id, string idPropertyName, string valuePropertyName);
		string RetrieveTradeDictionaryElement(string dictionaryCode, string id, string idPropertyName, string valuePropertyName);
	}
}
