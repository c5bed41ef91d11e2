/*
 * Document type data with id, code, name and an integer Character field that no enum constrains.
 */
namespace PrilaDex.WebAPI.Interface.Common.ViewModels
{
    /// <summary>
    /// Typ dokumentu
    /// </summary>
    public class DocumentType
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int Character { get; set; }
    }
}
