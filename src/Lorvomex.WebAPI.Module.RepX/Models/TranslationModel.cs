/*
 * One translation entry holding the original text, the target localization and the translated
 * value, as returned by TranslationRepository.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models;

public class TranslationModel
{
    public int Id { get; set; }
    public string OriginalValue { get; set; }
    public string Localization { get; set; }
    public string TranslatedValue { get; set; }
}
