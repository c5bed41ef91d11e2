namespace PrilaDex.WebAPI.DAL.SQLCreator.Interfaces
{
    /// <summary>
    /// Rodzaj modułu SQL; kolejność wartości to kolejność instalacji skryptów modułów.
    /// </summary>
    public enum enumSQLModuleType
    {
        /// <summary>Obiekty bazy danych WebAPI programu Handel.</summary>
        HM = 0,
        /// <summary>Obiekty bazy danych WebAPI programu Finanse i Księgowość.</summary>
        FK = 1,
        /// <summary>Moduł WebAPI.</summary>
        webapi_module = 2,
        /// <summary>Moduł WebAPI zależny od innych modułów.</summary>
        Dependent = 3,
        /// <summary>Dodatek.</summary>
        AddOn = 4,
    }
}
