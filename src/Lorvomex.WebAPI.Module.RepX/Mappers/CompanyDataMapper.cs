/*
 * Builds the CompanyData that reports print as the issuer, either from the company record alone or
 * from a department record combined with the company's tax and bank fields. Both overloads blank
 * the BDO value to an empty string when canPrintBdo is false.
 */
using Lorvomex.WebAPI.Module.RepX.Abstractions;
using Lorvomex.WebAPI.Module.RepX.Models;

namespace Lorvomex.WebAPI.Module.RepX.Mappers;

public class CompanyDataMapper : ICompanyDataMapper {
    /// <summary>
    /// Copies each company field one to one, except that CompanyData.Email takes the model's
    /// Email1.
    /// </summary>
    public CompanyData Map(CompanyDataModel model, bool canPrintBdo) => new CompanyData {
        Name = model.Name,
        Nip = model.Nip,
        Street = model.Street,
        HouseNo = model.HouseNo,
        ApartmentNo = model.ApartmentNo,
        PostalCode = model.PostalCode,
        City = model.City,
        Province = model.Province,
        Country = model.Country,
        Telephone1 = model.Telephone1,
        Telephone2 = model.Telephone2,
        Fax = model.Fax,
        Email = model.Email1,
        WWW = model.WWW,
        AccountNo = model.AccountNo,
        BankName = model.BankName,
        BDO = canPrintBdo ? model.BDO : string.Empty
    };

    /// <summary>
    /// Name, address and contact data come from the department, while Nip, AccountNo, BankName and
    /// BDO come from the company. Country is not set, so it keeps whatever default CompanyData
    /// gives it.
    /// </summary>
    public CompanyData Map(CompanyDataModel companyModel, DepartmentDataModel departmentModel, bool canPrintBdo) => 
        new CompanyData {
            Name = departmentModel.Name,
            City = departmentModel.City,
            Street = departmentModel.Street,
            HouseNo = departmentModel.HouseNo,
            ApartmentNo = departmentModel.ApartmentNo,
            PostalCode = departmentModel.PostalCode,
            Province = departmentModel.Province,
            Telephone1 = departmentModel.Telephone1,
            Telephone2 = departmentModel.Telephone2,
            Fax = departmentModel.Fax,
            Email = departmentModel.Email,
            WWW = departmentModel.WWW,
            AccountNo = companyModel.AccountNo,
            BankName = companyModel.BankName,
            BDO = canPrintBdo ? companyModel.BDO : string.Empty,
            Nip = companyModel.Nip
        };
}
