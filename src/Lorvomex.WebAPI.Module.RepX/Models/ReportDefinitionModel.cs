/*
 * Report definition as read from storage; ReportDefinitionMapper copies all four members into
 * ReportDefinition.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Module.RepX.Models;

public class ReportDefinitionModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string Name { get; set; }
    public enumRepXPrintLocation Location { get; set; }
}
