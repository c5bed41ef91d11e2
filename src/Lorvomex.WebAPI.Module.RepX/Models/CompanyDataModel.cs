/*
 * Company master data read for reports: name, NIP, postal address, phones, fax, e-mail, website,
 * bank account and BDO. CompanyDataMapper copies it into CompanyData.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models;

public class CompanyDataModel
{
    public string Name { get; set; }
    public string Nip { get; set; }
    public string Street { get; set; }
    public string HouseNo { get; set; }
    public string ApartmentNo { get; set; }
    public string PostalCode { get; set; }
    public string City { get; set; }
    public string Province { get; set; }
    public string Country { get; set; }
    public string Telephone1 { get; set; }
    public string Telephone2 { get; set; }
    public string Fax { get; set; }
    /// <summary>
    /// This is the only e-mail field; the mapper copies it into Email.
    /// </summary>
    public string Email1 { get; set; }
    public string WWW { get; set; }
    public string AccountNo { get; set; }
    public string BankName { get; set; }
    public string BDO { get; set; }
}
