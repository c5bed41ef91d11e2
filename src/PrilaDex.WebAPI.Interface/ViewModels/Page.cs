/*
 * One page of a list result: the items in Data, the page number, page size, total item count and
 * sort order, with NextPage and PreviousPage given as strings.
 */
using System.Collections.Generic;
using PrilaDex.WebAPI.Interface.Enums;

namespace PrilaDex.WebAPI.Interface.ViewModels
{
    /// <summary>
    /// Strona listy.
    /// </summary>
    public class Page<T>
    {
        public List<T> Data { get; set; }
        public int PageNumber { get; set; }
        public int LimitPerPage { get; set; }
        public int TotalItems { get; set; }
        public enumOrderByType OrderBy { get; set; }
        public string NextPage { get; set; }
        public string PreviousPage { get; set; }
    }
}
