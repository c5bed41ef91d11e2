namespace Lorvomex.WebAPI.Module.RepX.Models.TradeDictionary;

/// <summary>
/// Dzial firmy
/// </summary>
public class Department
{
    /// <summary>
    /// Unikalny identyfikator dzialu firmy
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Flaga określajace status aktywnosci dzialu firmy
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Skrot dzialu firmy
    /// </summary>
    public string Shortcut { get; set; }

    /// <summary>
    /// Pelna nazwa dzialu firmy
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Both ids are nullable; a department may have neither a payment register nor a payment form
    /// set.
    /// </summary>
    public int? PaymentRegister { get; set; }

    public int? PaymentForm { get; set; }
}
