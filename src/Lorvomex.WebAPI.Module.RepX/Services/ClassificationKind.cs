/*
 * Classification kinds numbered implicitly from zero in declaration order, with None as the
 * default; reordering members changes their numeric values.
 */
namespace Lorvomex.WebAPI.Module.RepX.Services
{
	public enum ClasificationKind
	{
		None,
		SaleDocument,
		InventoryDocument,
		ForeignOrder,
		OwnOrder,
		PurchaseDocument,
		DeliveryDocument,
		PaymentDocument,
		ReservationDocument,
		Offer,
		Position,
		Contractor,
		Product
	}
}
