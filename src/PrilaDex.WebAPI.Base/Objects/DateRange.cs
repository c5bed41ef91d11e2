/*
 * Mutable value type holding a date span; the constructor stores both ends without checking their
 * order.
 */
using System;

namespace PrilaDex.WebAPI.Base.Objects
{
    public struct DateRange
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public DateRange(DateTime dateFrom, DateTime dateTo)
        {
            this.DateFrom = dateFrom;
            this.DateTo = dateTo;
        }
    }
}
