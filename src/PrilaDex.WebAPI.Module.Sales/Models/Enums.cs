/*
 * Members start at 1, so the default value 0 matches no member.
 */
namespace PrilaDex.WebAPI.Module.Sales.Models
{
	public enum enumPrintCodeOrName
	{
		Code = 1,
		Name = 2
	}
}
