using DevExpress.XtraReports.Expressions;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
    /// <summary>
    /// Reuses GetCompanyDataResult.Address, so the result matches the company address format.
    /// </summary>
    internal class GetFormattedAddress : ReportCustomFunctionOperatorBase
    {
        /// <summary>
        /// Category to which a function relates
        /// </summary>
        public override string FunctionCategory => "Lorvomex";
        /// <summary>
        /// Min number of operands
        /// </summary>
        public override int MinOperandCount => 0;
        /// <summary>
        /// Max number of operands
        /// </summary>
        public override int MaxOperandCount => 5;

        /// <summary>
        /// Evaluate function
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public override object Evaluate(params object[] operands)
        {
            // Operands are street, house number, apartment number, postal code and city, in that
            // order; missing ones stay null. For example "Main", "5", null, "00-001", "Town" gives
            // "00-001 Town, Main 5". With no operands the result is null.
            var companyData = new GetCompanyDataResult
            {
                Street = operands?.Length > 0 ? operands[0]?.ToString() : null,
                HouseNo = operands?.Length > 1 ? operands[1]?.ToString() : null,
                ApartmentNo = operands?.Length > 2 ? operands[2]?.ToString() : null,
                PostalCode = operands?.Length > 3 ? operands[3]?.ToString() : null,
                City = operands?.Length > 4 ? operands[4]?.ToString() : null
            };

            return companyData.Address;
        }

        /// <summary>
        /// Description about function. Default text contains sygnature of function.
        /// </summary>
        public override string Description => $"{Name}(string street, string houseNo, string apartmentNo, string postalCode, string place)\r\nZwraca sformatowaną wartość adresu na podstawie podanych wartości.\r\nParametr 'street' wskazuje na ulicę.\r\nParametr 'houseNo' wskazuje na numer budynku.\r\nParametr 'apartmentNo' wskazuje na numer lokalu.\r\nParametr 'postalCode' wskazuje na kod pocztowy.\r\nParametr 'place' wskazuje na miejscowość.\r\n";
        /// <summary>
        /// A name of the function
        /// </summary>
        public override string Name => "GetFormattedAddress";
    }
}
