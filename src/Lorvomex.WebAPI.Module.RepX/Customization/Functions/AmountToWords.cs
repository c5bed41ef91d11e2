/*
 * Implements the report expression function AmountToWords(amount, currency, translateToEnglish),
 * which spells out an amount through the injected money helper. The text is Polish unless the
 * third operand parses as true, in which case it is English. Evaluate turns the amount into a
 * double and then into a decimal for the helper.
 */
using System;
using DevExpress.XtraReports.Expressions;
using PrilaDex.WebAPI.Base.Interfaces;
using Lorvomex.WebAPI.Module.RepX.Utils;

namespace Lorvomex.WebAPI.Module.RepX.Customization.Functions
{
	internal class AmountToWords : ReportCustomFunctionOperatorBase
	{
		private readonly IMoneyHelper moneyHelper;

		public override string FunctionCategory => "Lorvomex";

		public override int MinOperandCount => 1;

		public override int MaxOperandCount => 3;

		public override string Description => $"{Name}(double amount, string currency = '', bool translateToEnglish = false)\r\nZamienia kwotę na słowny zapis wartości.\r\nDomyślną wartością parametru 'currency' są polskie złote.\r\nParametr 'translateToEnglish' umożliwia przetłumaczenie kwoty na język angielski.";

		public override string Name => "AmountToWords";

		public AmountToWords(IMoneyHelper moneyHelper)
		{
			this.moneyHelper = moneyHelper;
		}

		public override object Evaluate(params object[] operands)
		{
			// A missing or null amount yields an empty string.
			object obj = ((operands != null && operands.Length != 0) ? operands[0] : null);
			if (obj == null)
			{
				return string.Empty;
			}
			string text = string.Empty;
			if (operands.Length > 1)
			{
				// A null second operand makes the currency null rather than empty.
				text = operands[1]?.ToString();
			}
			bool translateToEnglish = false;
			if (operands.Length > 2)
			{
				// A failed parse leaves false, so "True" gives English text and "yes" gives
				// Polish.
				bool.TryParse(operands[2]?.ToString(), out translateToEnglish);
			}
			double num;
			// Double, float and decimal values are cast directly. Any other value goes through its
			// string form via XmlConverter, e.g. int 12 becomes "12" and then 12.0; errors in that
			// conversion are not caught below.
			if (TypeExtensions.GetBaseType(obj.GetType()) == typeof(double))
			{
				num = (double)obj;
			}
			else
			{
				Type type = TypeExtensions.GetBaseType(obj.GetType());
				num = ((!(type == typeof(float))) ? ((!(type == typeof(decimal))) ? ((double)XmlConverter.ToType(obj?.ToString(), typeof(double))) : ((double)(decimal)obj)) : ((float)obj));
			}
			// Helper errors, including overflow when a very large double is converted to decimal,
			// are returned as message text instead of being thrown.
			try
			{
				string text2 = string.Empty;
				text2 = ((!translateToEnglish) ? moneyHelper.AmountToWords(Convert.ToDecimal(num), text) : moneyHelper.AmountToWordsEnglish(Convert.ToDecimal(num), text));
				return text2;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}
	}
}
