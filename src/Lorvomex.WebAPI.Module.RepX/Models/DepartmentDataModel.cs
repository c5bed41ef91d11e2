/*
 * Department name, address and contact data. CompanyDataMapper's department overload uses these in
 * place of the company's, while Nip and the bank fields still come from the company.
 */
namespace Lorvomex.WebAPI.Module.RepX.Models;

public class DepartmentDataModel
{
    public string Name { get; set; }
    public string Street { get; set; }
    public string HouseNo { get; set; }
    public string ApartmentNo { get; set; }
    public string PostalCode { get; set; }
    public string City { get; set; }
    public string Province { get; set; }
    public string Telephone1 { get; set; }
    public string Telephone2 { get; set; }
    public string Fax { get; set; }
    public string Email { get; set; }
    public string WWW { get; set; }
    /// <summary>
    /// CompanyDataMapper does not read this flag.
    /// </summary>
    public bool UseInDocumentReportsAsReceiver { get; set; }
}
