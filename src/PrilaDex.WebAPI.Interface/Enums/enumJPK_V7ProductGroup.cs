namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Grupa towarowa JPK_V7 (GTU); wartość zapisywana w programie Handel jako nazwa grupy.
    /// </summary>
    public enum enumJPK_V7ProductGroup
    {
        /// <summary>Brak lub nieprawidłowa grupa</summary>
        NoneOrInvalid = 0,
        /// <summary>Nazwa starszej wersji: brak grupy</summary>
        Nieokreślone = NoneOrInvalid,
        GTU_01 = 1,
        GTU_02 = 2,
        GTU_03 = 3,
        GTU_04 = 4,
        GTU_05 = 5,
        GTU_06 = 6,
        GTU_07 = 7,
        GTU_08 = 8,
        GTU_09 = 9,
        GTU_10 = 10,
        GTU_11 = 11,
        GTU_12 = 12,
        GTU_13 = 13,
    }
}
