/*
 * Extends an individual discount row with the Oid, code, name, active flag and type of the subject
 * that owns it.
 */
namespace PrilaDex.WebAPI.Module.Products.Models
{
    public class IndividualDiscountExtModel : IndividualDiscountModel
    {
        public int SubjectOid { get; set; }
        public string SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public bool SubjectActive { get; set; }
        public int SubjectType { get; set; }
    }
}
