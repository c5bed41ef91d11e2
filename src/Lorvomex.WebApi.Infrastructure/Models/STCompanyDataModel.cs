using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Lorvomex.WebApi.Infrastructure.Models
{
    /// <summary>
    /// Klasa zawiera dane podmiotu
    /// </summary>
    [Table("STCompanyData", Schema = "SSCommon")]
    public class STCompanyDataModel
    {
        /// <summary>
        /// Identyfikator danych podmiotu
        /// </summary>
        [Key]
        [Column("Id")]
        public int Id { get; set; }

        /// <summary>
        /// Globalny unikalny identyfikator danych podmiotu
        /// </summary>
        [Column("Guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// Globalny unikalny identyfikator podmiotu
        /// </summary>
        [Column("CompanyGuid")]
        public Guid CompanyGuid { get; set; }

        /// <summary>
        /// Nazwa firmy
        /// </summary>
        [Required]
        [MaxLength(200)]
        [Column("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Nazwa skrócona firmy
        /// </summary>
        [Required]
        [MaxLength(100)]
        [Column("ShortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// Identyfikator kontaktu
        /// </summary>
        [Column("ContactGuid")]
        public Guid? ContactGuid { get; set; }

        /// <summary>
        /// Identyfikator konta bankowego
        /// </summary>
        [Column("BankingInfoGuid")]
        public Guid? BankingInfoGuid { get; set; }

        /// <summary>
        /// Numer PESEL - Personal Identification Number
        /// </summary>
        [MaxLength(50)]
        [Column("PESEL")]
        public string PESEL { get; set; }

        /// <summary>
        /// Numer REGON
        /// </summary>
        [Required]
        [MaxLength(20)]
        [Column("REGON")]
        public string REGON { get; set; }

        /// <summary>
        /// Numer identyfikacji podatkowej
        /// </summary>
        [Required]
        [MaxLength(20)]
        [Column("NIP")]
        public string NIP { get; set; }

        /// <summary>
        /// Numer identyfikacji podatkowej VAT UE
        /// </summary>
        [Required]
        [MaxLength(20)]
        [Column("NIP_UE")]
        public string NIP_UE { get; set; }

        /// <summary>
        /// Zarejestrowana w systemie VIES?
        /// </summary>
        [Column("Vies")]
        public bool Vies { get; set; }

        /// <summary>
        /// Data rozpoczęcia działalności
        /// </summary>
        [Column("BeginDate")]
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// Data zakończenia działalności
        /// </summary>
        [Column("EndDate")]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Data ostatniej modyfikacji
        /// </summary>
        [Column("st_last_modified")]
        public DateTime? StLastModified { get; set; }

        /// <summary>
        /// Dane do archiwum
        /// </summary>
        [Column("st_shadowdata", TypeName = "varbinary(max)")]
        public byte[] StShadowData { get; set; }

        /// <summary>
        /// Numer bazy danych
        /// </summary>
        [MaxLength(100)]
        [Column("BDO")]
        public string BDO { get; set; }

        /// <summary>
        /// Numer KRS
        /// </summary>
        [MaxLength(10)]
        [Column("KRS")]
        public string KRS { get; set; }

        /// <summary>
        /// Rodzaj osoby prawnej
        /// </summary>
        [Column("CompanyPersonKind")]
        public byte? CompanyPersonKind { get; set; }

        /// <summary>
        /// Imię osoby fizycznej
        /// </summary>
        [MaxLength(100)]
        [Column("PersonFirstName")]
        public string PersonFirstName { get; set; }

        /// <summary>
        /// Nazwisko osoby fizycznej
        /// </summary>
        [MaxLength(100)]
        [Column("PersonSurname")]
        public string PersonSurname { get; set; }

        /// <summary>
        /// Data urodzenia osoby fizycznej
        /// </summary>
        [Column("PersonBirthDate")]
        public DateTime? PersonBirthDate { get; set; }

        /// <summary>
        /// Identyfikator archiwalny
        /// </summary>
        [MaxLength(255)]
        [Column("ArchCompanyId")]
        public string ArchCompanyId { get; set; }

        /// <summary>
        /// Numer identyfikacji podatkowej EX
        /// </summary>
        [Required]
        [MaxLength(20)]
        [Column("NIP_EX")]
        public string NIP_EX { get; set; }

        /// <summary>
        /// Czy podmiot małe przedsiębiorstwo/mikroprzedsiębiorstwo
        /// </summary>
        [Column("SME")]
        public bool SME { get; set; }

        /// <summary>
        /// Adres serwera chmurowego
        /// </summary>
        [Required]
        [MaxLength(255)]
        [Column("CloudConnectorServerUrl")]
        public string CloudConnectorServerUrl { get; set; }
    }
}
