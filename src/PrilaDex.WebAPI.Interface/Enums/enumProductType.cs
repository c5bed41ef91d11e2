namespace PrilaDex.WebAPI.Interface.Enums
{
    /// <summary>
    /// Typ towaru (wartości zgodne z typem towaru programu Handel).
    /// </summary>
    public enum enumProductType
    {
        /// <summary>Towar</summary>
        GoodsAndMaterials = 0,
        /// <summary>Usługa</summary>
        Service = 1,
        /// <summary>Opakowanie (paczka)</summary>
        Pack = 2,
        /// <summary>Komplet o zmiennej strukturze</summary>
        BundleWithVariableStructure = 3,
        /// <summary>Komplet o stałej strukturze</summary>
        BundleWithFixedStructure = 4,
        /// <summary>Materiały nieskładowane</summary>
        NonStockMaterials = 5,
        /// <summary>Nazwa starszej wersji: komplet o zmiennej strukturze</summary>
        Kompletowany = BundleWithVariableStructure,
        /// <summary>Nazwa starszej wersji: komplet o stałej strukturze</summary>
        Kompletujący = BundleWithFixedStructure,
    }
}
