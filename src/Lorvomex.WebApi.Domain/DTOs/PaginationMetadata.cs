/*
 * Paging figures for a result set; the next and previous page numbers are nullable integers.
 */
namespace Lorvomex.WebApi.Domain.DTOs
{
    public class PaginationMetadata
    {
        public int TotalRecords { get; set; }
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public int? NextPage { get; set; }
        public int? PreviousPage { get; set; }
    }
}
