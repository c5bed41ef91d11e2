using PrilaDex.WebAPI.Interface.Attributes;

namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Jednostka miary ilości pozycji dokumentu.
    /// </summary>
    public enum enumPositionUnitOfMeasure
    {
        [EnumPolishName("podstawowa")]
        Basic = 0,
        [EnumPolishName("wskazana na pozycji")]
        Position = 1
    }
}
