/*
 * Line data of a correction: product code, name, quantity, unit and an optional value; correction
 * positions inherit it and nest lists of it.
 */
namespace PrilaDex.WebAPI.Interface.Sales.ViewModels
{
    /// <summary>
    /// Pozycja (element kompletu) korekty
    /// </summary>
    public class SaleCorrectionIssuePositionElement
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public decimal Quantity { get; set; }
        public string UnitOfMeasurement { get; set; }
        public decimal? Value { get; set; }
    }
}
