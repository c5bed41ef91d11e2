/*
 * Contract that translates a text for a given localization and returns a string.
 */
namespace Lorvomex.WebAPI.Module.RepX.Services
{
	public interface ITranslateTextService
	{
		string Translate(string text, string localization);
	}
}
