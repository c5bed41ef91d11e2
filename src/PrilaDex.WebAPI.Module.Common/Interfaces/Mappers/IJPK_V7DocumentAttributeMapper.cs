using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Module.Common.Interfaces.Mappers
{
    /// <summary>
    /// Oznaczenia JPK_V7 dokumentu zapisane w Handlu jako nazwy oddzielone przecinkami.
    /// </summary>
    public interface IJPK_V7DocumentAttributeMapper
    {
        enumJPK_V7DocumentAttribute? Map(string attributes);
    }
}
