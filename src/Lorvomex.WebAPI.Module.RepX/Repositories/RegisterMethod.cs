/*
 * Short-backed register method codes numbered from 1, so the default zero names no member.
 */
namespace Lorvomex.WebAPI.Module.RepX.Repositories
{
	public enum RegisterMethod : short
	{
		Accrual = 1,
		Cash = 2
	}
}
