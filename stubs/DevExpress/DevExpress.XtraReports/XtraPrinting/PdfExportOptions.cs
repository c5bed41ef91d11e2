// Stand-in for DevExpress.XtraPrinting.PdfExportOptions (DevExpress, not served): options of ExportToPdf (the stand-in writer has none to apply).
namespace DevExpress.XtraPrinting
{
    public partial class PdfExportOptions
    {
    }
}
