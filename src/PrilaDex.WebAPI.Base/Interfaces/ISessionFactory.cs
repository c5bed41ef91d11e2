using PrilaDex.WebAPI.Base.Objects;

namespace PrilaDex.WebAPI.Base.Interfaces
{
    /// <summary>
    /// Use TryGetCurrentSession where no session may exist; GetCurrentSessionGuid throws in that
    /// case.
    /// </summary>
    public interface ISessionFactory
    {
        /// <summary>
        ///     Metoda try, zwraca informacje czy w obecnym werteksie jest sesja oraz w wyjściowym
        /// parametrze 
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        bool TryGetCurrentSession(out Session session);

        /// <summary>
        ///     Metoda zwracająca guid do bieżącej sesji. Rzuca exceptiona w momencie, kiedy nie istnieje bieżąca sesja.
        /// </summary>
        /// <returns></returns>
        System.Guid GetCurrentSessionGuid();
    }
}
