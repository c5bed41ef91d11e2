namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary
{
	/// <summary>
	/// Słownik stawek VAT (typ STVATTYPE)
	/// </summary>
	public enum VatRateType : short
    {
		/// <summary>
		/// Stawka zwolniona
		/// </summary>
		STVAT_ZWOLNIONE = 4,
		/// <summary>
		/// Stawka podstawowa
		/// </summary>
		STVAT_PODSTAWOWA = 10,
		/// <summary>
		/// Stawka obniżona 1
		/// </summary>
		STVAT_OBNIZONA_1 = 11,
		/// <summary>
		/// Stawka obniżona 2
		/// </summary>
		STVAT_OBNIZONA_2 = 12,
		/// <summary>
		/// Stawka zerowa
		/// </summary>
		STVAT_ZEROWA = 3,
		/// <summary>
		/// stawka nie podlega
		/// </summary>
		STVAT_NIEPODLEGA = 7,
		/// <summary>
		/// Stawka uzytkownika
		/// </summary>
		STVAT_UZYTKOWNIKA = 5
	}
}
