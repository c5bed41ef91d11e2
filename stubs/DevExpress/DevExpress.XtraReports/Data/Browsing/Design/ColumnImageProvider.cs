// Stand-in for DevExpress.Data.Browsing.Design.ColumnImageProvider (DevExpress, designer-only, not served): field-list images; no effect on a server PDF.
using System.ComponentModel;
using DevExpress.Utils.Svg;

namespace DevExpress.Data.Browsing.Design
{
    public class ColumnImageProvider
    {
        public static ColumnImageProvider Instance { get; set; } = new ColumnImageProvider();

        public virtual int GetColumnImageIndex(PropertyDescriptor property, TypeSpecifics specifics)
        {
            return (int)specifics;
        }

        public virtual SvgImageCollection CreateSvgImageCollection()
        {
            return new SvgImageCollection();
        }
    }
}
