// Stand-in for DevExpress.LookAndFeel (DevExpress WinForms, not served): skins are remembered, System.Windows.Forms draws as usual.
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class SkinStyle
    {
        private SkinStyle(string name) { Name = name; }

        public string Name { get; }

        public static SkinStyle Bezier { get; } = new SkinStyle("The Bezier");

        public override string ToString() => Name;
    }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; private set; } = "DevExpress Style";
        public LookAndFeelStyle Style { get; private set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;

        public void SetSkinStyle(SkinStyle skinStyle) => SkinName = skinStyle?.Name;

        public void SetSkinStyle(string skinName) => SkinName = skinName;

        /// <summary>
        /// useWindowsXPTheme is ignored here, unlike DevExpress, which stores it; nothing is
        /// redrawn.
        /// </summary>
        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel)
        {
            Style = style;
            UseDefaultLookAndFeel = useDefaultLookAndFeel;
        }
    }
}
