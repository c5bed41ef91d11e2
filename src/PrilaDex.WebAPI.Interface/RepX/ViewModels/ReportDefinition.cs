/*
 * Report definition entry: Id, Name, an active flag and an enumRepXPrintLocation print location.
 */
using PrilaDex.WebAPI.Interface.Enums;

namespace Lorvomex.WebAPI.Interface.RepX.ViewModels
{
    /// <summary>
    /// Definicja raportu RepX
    /// </summary>
    public class ReportDefinition
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public enumRepXPrintLocation Location { get; set; }
    }
}
