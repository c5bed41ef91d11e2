namespace PrilaDex.WebAPI.Module.Common.Models
{
    /// <summary>
    /// Rozksięgowanie (aspekt) pozycji w ramach dokumentu.
    /// </summary>
    public class AspectDocumentModel : AspectPositionModel
    {
        public int DocumentOid { get; set; }
    }
}
