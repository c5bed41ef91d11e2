/*
 * Contract for looking up a translation model by text and localization.
 */
using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
	public interface ITranslationRepository
	{
		TranslationModel Retrieve(string text, string localization);
	}
}
