using System;

namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Oznaczenia dokumentu JPK_V7 (flagi; w Handlu zapisywane jako nazwy oddzielone przecinkami)
    /// </summary>
    [Flags]
    public enum enumJPK_V7DocumentAttribute
    {
        None = 0,
        SW = 1,
        EE = 2,
        TP = 4,
        TT_WNT = 8,
        TT_D = 16,
        MR_T = 32,
        MR_UZ = 64,
        I_42 = 128,
        I_63 = 256,
        B_SPV = 512,
        B_SPV_DOSTAWA = 1024,
        B_MPV_PROWIZJA = 2048,
        MPP = 4096,
        WSTO_EE = 8192,
        IED = 16384
    }
}
