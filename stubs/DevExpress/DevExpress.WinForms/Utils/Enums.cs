// Stand-in for DevExpress.Utils enumerations (DevExpress WinForms, not served).
namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }
}
