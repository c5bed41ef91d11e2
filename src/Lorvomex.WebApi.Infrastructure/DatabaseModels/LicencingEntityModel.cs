/*
 * Maps the Common.LicencingEntities table as pairs of strings, with Key as the primary key and a
 * Value that is required.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.DatabaseModels
{
    [Table("LicencingEntities", Schema = "Common")]
    public class LicencingModel
    {
        [Key]
        [Column(Order = 1)]
        public string Key { get; set; }


        [Column(Order = 2)]
        [Required]
        public string Value { get; set; }
    }
}
