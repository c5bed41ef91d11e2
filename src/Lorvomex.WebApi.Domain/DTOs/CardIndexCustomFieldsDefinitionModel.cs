/*
 * Describes one custom field of a card index: its column name, symbol and type, each as text.
 */
namespace Lorvomex.WebApi.Domain.DTOs
{
    public class CardIndexCustomFieldsDefinitionModel
    {
        public string ColumnName { get; set; }
        public string Symbol { get; set; }
        public string Type { get; set; }
    }
}
