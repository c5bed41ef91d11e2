/*
 * Maps hm.WorkParameters rows, each with date, numeric and text value slots, any of which may be
 * null. The IdZZ column ties each row to a related object, and Id maps by its own name.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("WorkParameters", Schema = "hm")]
    public class WorkParametersModel
    {
        public int Id { get; set; }

        public DateTime? DateValue { get; set; }

        public double? NumericValue { get; set; }

        public string TextValue { get; set; }

        [Column("IdZZ")]
        public int RelatedObjectId { get; set; }
    }
}
