// Stand-in for DevExpress.Utils.Svg.SvgImageCollection (DevExpress, designer-only, not served).
using System.Collections.Generic;

namespace DevExpress.Utils.Svg
{
    public class SvgImageCollection : List<SvgImage>
    {
    }
}
