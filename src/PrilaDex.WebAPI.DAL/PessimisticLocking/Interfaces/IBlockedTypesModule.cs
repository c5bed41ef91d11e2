using System;
using System.Collections.Generic;

namespace PrilaDex.WebAPI.DAL.PessimisticLocking.Interfaces
{
    /// <summary>
    /// Moduł, którego obiekty domeny mogą być blokowane pesymistycznie; typy są rejestrowane w tabeli typów blokad.
    /// </summary>
    public interface IBlockedTypesModule
    {
        List<Type> BlockedTypes { get; }
    }
}
