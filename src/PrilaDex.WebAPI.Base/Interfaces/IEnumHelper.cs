using System.ComponentModel;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    /// <summary>
    ///     Interfejs obsługujący enuma
    /// </summary>
    public interface IEnumHelper
    {
        /// <summary>
        ///     Zwraca enuma na podstawie stringa (T). Stringiem przeszukuje atrybut na podstawie przekazanej wartości atrubutu
        ///     ,który jest typowany
        /// </summary>
        /// <typeparam name="T">Wartość przekazywana do enuma</typeparam>
        /// <typeparam name="K">Typ atrybutu używany do przeszukiwania</typeparam>
        /// <returns></returns>
        T? GetEnumFromAttributeDescription<T, K>(string polishName) where T : struct where K : DescriptionAttribute;
    }
}
