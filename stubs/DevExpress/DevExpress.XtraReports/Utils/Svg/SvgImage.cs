// Stand-in for DevExpress.Utils.Svg.SvgImage (DevExpress, designer-only, not served).
namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        public string Name { get; set; }
    }
}
