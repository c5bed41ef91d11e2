// Part of the DevExpress XtraReports stand-in (DevExpress, not served): calculated fields, parameters, and a plain reader/writer of the REPX (XtraSerializer XML) layout into bands, controls, data sources, fields and parameters.
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using DevExpress.DataAccess.Sql;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Expressions;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        private const string UiNamespace = "DevExpress.XtraReports.UI.";

        public CalculatedFieldCollection CalculatedFields { get; } = new CalculatedFieldCollection();
        public ParameterCollection Parameters { get; } = new ParameterCollection();

        /// <summary>The rows being printed (for summary functions such as sumSum).</summary>
        internal IList PrintRows => printRows;

        public void LoadLayoutFromXml(Stream stream, bool active = true)
        {
            ExpressionEvaluator.Fallback = ExpressionEvaluator.Fallback ?? CriteriaEvaluator.Evaluate;
            LoadLayout(XDocument.Load(stream).Root);
        }

        /// <summary>
        /// Only names, text, location and size (or a band's height), expression bindings, child
        /// controls, the report's display name, data member, calculated fields, parameters and SQL
        /// data sources are written. Fonts, colors, margins, page settings and the other properties
        /// DevExpress would save are left out, and CreateClone round-trips through this method, so
        /// it carries only these.
        /// </summary>
        public void SaveLayoutToXml(Stream stream)
        {
            var root = new XElement("XtraReportsLayoutSerializer", new XAttribute("ControlType", GetType().FullName + ", " + GetType().Assembly.GetName().Name));
            AddAttributes(root, this);
            if (!string.IsNullOrEmpty(DisplayName)) root.Add(new XAttribute("DisplayName", DisplayName));
            if (!string.IsNullOrEmpty(DataMember)) root.Add(new XAttribute("DataMember", DataMember));
            root.Add(new XElement("Bands", Bands.Select((b, i) => WriteControl("Item" + (i + 1), b))));
            root.Add(new XElement("CalculatedFields", CalculatedFields.Select((f, i) => new XElement("Item" + (i + 1),
                new XAttribute("Name", f.Name ?? string.Empty), new XAttribute("Expression", f.Expression ?? string.Empty),
                new XAttribute("FieldType", f.FieldType), new XAttribute("DisplayName", f.DisplayName ?? string.Empty)))));
            root.Add(new XElement("Parameters", Parameters.Select((p, i) => new XElement("Item" + (i + 1),
                new XAttribute("Name", p.Name ?? string.Empty), new XAttribute("Type", p.Type?.FullName ?? "System.String"),
                new XAttribute("ValueInfo", Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? string.Empty),
                new XAttribute("Enabled", p.Enabled), new XAttribute("MultiValue", p.MultiValue)))));
            root.Add(new XElement("ComponentStorage", ComponentStorage.OfType<SqlDataSource>().Select((s, i) => new XElement("Item" + (i + 1),
                new XAttribute("Ref", "ds" + i), new XAttribute("ObjectType", s.GetType().FullName + "," + s.GetType().Assembly.GetName().Name),
                new XAttribute("Name", s.Name ?? string.Empty),
                new XAttribute("Base64", Convert.ToBase64String(Encoding.UTF8.GetBytes(s.SaveToXml().ToString())))))));
            // Only an SqlDataSource held in ComponentStorage gets a DataSource reference. Any
            // other data source, such as an ObjectDataSource, and the ObjectStorage collection are
            // not written.
            if (DataSource is SqlDataSource dataSource && ComponentStorage.Contains(dataSource))
            {
                root.Add(new XAttribute("DataSource", "#Ref-ds" + ComponentStorage.OfType<SqlDataSource>().ToList().IndexOf(dataSource)));
            }
            new XDocument(root).Save(stream);
        }

        protected virtual XtraReport CreateClone()
        {
            var clone = (XtraReport)Activator.CreateInstance(GetType());
            using (var stream = new MemoryStream())
            {
                SaveLayoutToXml(stream);
                stream.Position = 0;
                clone.LoadLayoutFromXml(stream);
            }
            return clone;
        }

        /// <summary>Creates an item of a stored collection (ComponentStorage, ObjectStorage) from its serialized properties; null skips it.</summary>
        protected virtual object CreateCollectionItem(string propertyName, XtraItemEventArgs e)
        {
            string objectType = e.Item.ChildProperties["ObjectType"]?.Value as string;
            if (string.IsNullOrEmpty(objectType))
            {
                return null;
            }
            if (objectType.StartsWith("DevExpress.XtraReports.Serialization.ObjectStorageInfo", StringComparison.Ordinal))
            {
                string content = e.Item.ChildProperties["Content"]?.Value as string;
                string type = e.Item.ChildProperties["Type"]?.Value as string;
                return type == "System.Type" ? FindType(content) : content;
            }
            Type itemType = FindType(objectType);
            if (itemType == null)
            {
                return null;
            }
            object item = Activator.CreateInstance(itemType);
            if (item is SqlDataSource dataSource)
            {
                string base64 = e.Item.ChildProperties["Base64"]?.Value as string;
                if (!string.IsNullOrEmpty(base64))
                {
                    dataSource.LoadFromXml(XElement.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(base64))));
                }
                dataSource.Name = dataSource.Name ?? e.Item.ChildProperties["Name"]?.Value as string;
                dataSource.Report = this;
            }
            return item;
        }

        private void LoadLayout(XElement root)
        {
            var refs = new Dictionary<string, object>();
            ReadStorage(root.Element("ObjectStorage"), "ObjectStorage", refs);
            ReadStorage(root.Element("ComponentStorage"), "ComponentStorage", refs);
            Bands.Clear();
            ApplyAttributes(this, root, refs);
            ReadChildren(this, root, refs);
            foreach (XElement item in Items(root.Element("CalculatedFields")))
            {
                var field = new CalculatedField();
                ApplyAttributes(field, item, refs);
                CalculatedFields.Add(field);
            }
            foreach (XElement item in Items(root.Element("Parameters")))
            {
                var parameter = new Parameter();
                ApplyAttributes(parameter, item, refs);
                string valueInfo = (string)item.Attribute("ValueInfo");
                if (valueInfo != null)
                {
                    parameter.Value = ConvertValue(valueInfo, parameter.Type);
                }
                Parameters.Add(parameter);
            }
        }

        private void ReadStorage(XElement storage, string propertyName, Dictionary<string, object> refs)
        {
            int index = 0;
            foreach (XElement item in Items(storage))
            {
                var info = new XtraPropertyInfo(item.Name.LocalName);
                foreach (XAttribute attribute in item.Attributes())
                {
                    info.ChildProperties.Add(new XtraPropertyInfo(attribute.Name.LocalName, attribute.Value));
                }
                object created = CreateCollectionItem(propertyName, new XtraItemEventArgs(this, storage, info, index++));
                if (created == null)
                {
                    continue;
                }
                string reference = (string)item.Attribute("Ref");
                if (reference != null)
                {
                    refs[reference] = created;
                }
                if (created is IComponent component && propertyName == "ComponentStorage")
                {
                    ComponentStorage.Add(component);
                }
            }
        }

        private static IEnumerable<XElement> Items(XElement collection)
        {
            return collection?.Elements().Where(e => e.Name.LocalName.StartsWith("Item", StringComparison.Ordinal)) ?? Enumerable.Empty<XElement>();
        }

        private static void ReadChildren(XRControl owner, XElement element, Dictionary<string, object> refs)
        {
            foreach (XElement child in element.Elements())
            {
                // Child elements other than these, such as StylePriority, styles and formatting
                // rules, are skipped, so whatever they set in a DevExpress layout keeps its
                // default here.
                switch (child.Name.LocalName)
                {
                    case "Bands":
                    case "Controls":
                    case "SubBands":
                    case "Rows":
                    case "Cells":
                        foreach (XElement item in Items(child))
                        {
                            XRControl control = CreateControl(item, refs);
                            if (control != null)
                            {
                                AddChild(owner, child.Name.LocalName, control);
                            }
                        }
                        break;
                    case "ExpressionBindings":
                        foreach (XElement item in Items(child))
                        {
                            owner.ExpressionBindings.Add(new ExpressionBinding((string)item.Attribute("EventName") ?? "BeforePrint",
                                (string)item.Attribute("PropertyName"), (string)item.Attribute("Expression")));
                        }
                        break;
                    case "ReportSource":
                        if (owner is XRSubreport subreport)
                        {
                            Type type = FindType((string)child.Attribute("ControlType")) ?? typeof(XtraReport);
                            var report = (XtraReport)Activator.CreateInstance(typeof(XtraReport).IsAssignableFrom(type) ? type : typeof(XtraReport));
                            report.LoadLayout(child);
                            subreport.ReportSource = report;
                        }
                        break;
                }
            }
        }

        private static XRControl CreateControl(XElement item, Dictionary<string, object> refs)
        {
            string controlType = ((string)item.Attribute("ControlType") ?? string.Empty).Split(',')[0].Trim();
            Type type = typeof(XtraReport).Assembly.GetType(controlType.Contains(".") ? controlType : UiNamespace + controlType) ?? FindType(controlType);
            if (type == null || !typeof(XRControl).IsAssignableFrom(type))
            {
                return null;
            }
            var control = (XRControl)Activator.CreateInstance(type);
            ApplyAttributes(control, item, refs);
            ReadChildren(control, item, refs);
            return control;
        }

        private static void AddChild(XRControl owner, string collection, XRControl control)
        {
            switch (collection)
            {
                case "Bands" when owner is XtraReport report && control is Band band:
                    report.Bands.Add(band);
                    break;
                case "SubBands" when owner is Band parent && control is SubBand subBand:
                    parent.SubBands.Add(subBand);
                    break;
                case "Rows" when owner is XRTable table && control is XRTableRow row:
                    table.Rows.Add(row);
                    break;
                case "Cells" when owner is XRTableRow tableRow && control is XRTableCell cell:
                    tableRow.Cells.Add(cell);
                    break;
                default:
                    owner.Controls.Add(control);
                    break;
            }
        }

        private static void ApplyAttributes(object target, XElement element, Dictionary<string, object> refs)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = target.GetType().GetProperty(attribute.Name.LocalName, BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite || property.GetSetMethod() == null)
                {
                    continue;
                }
                try
                {
                    object value = attribute.Value.StartsWith("#Ref-", StringComparison.Ordinal)
                        ? (refs.TryGetValue(attribute.Value.Substring(5), out object referenced) ? referenced : null)
                        : ConvertValue(attribute.Value, property.PropertyType);
                    if (value is SqlDataSource dataSource && target is XtraReport owner)
                    {
                        dataSource.Report = owner;
                    }
                    if (value == null || property.PropertyType.IsInstanceOfType(value))
                    {
                        property.SetValue(target, value);
                    }
                }
                catch (Exception)
                {
                    // a property this reader cannot convert keeps its default
                }
            }
        }

        private static object ConvertValue(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type == typeof(Type)) return FindType(text);
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (type == typeof(SizeF)) { float[] v = Floats(text); return new SizeF(v[0], v[1]); }
            if (type == typeof(PointFloat)) { float[] v = Floats(text); return new PointFloat(v[0], v[1]); }
            if (type == typeof(DXMargins)) { float[] v = Floats(text); return new DXMargins(v[0], v[1], v[2], v[3]); }
            if (type == typeof(PaddingInfo)) { float[] v = Floats(text); return new PaddingInfo((int)v[0], (int)v[1], (int)v[2], (int)v[3], v.Length > 4 ? v[4] : 100F); }
            if (type == typeof(Color)) return ColorTranslator.FromHtml(text.Contains(",") ? "#" + string.Concat(text.Split(',').Select(p => int.Parse(p.Trim()).ToString("X2"))) : text);
            if (type == typeof(DXFont)) return ParseFont(text);
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (type.IsArray && type.GetElementType() != null)
            {
                string[] parts = text.Split(new[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries);
                Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) array.SetValue(ConvertValue(parts[i].Trim(), type.GetElementType()), i);
                return array;
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        private static float[] Floats(string text)
        {
            return text.Split(',').Select(p => float.Parse(p.Trim(), CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>"Arial, 9.75pt, style=Bold" as DevExpress writes fonts.</summary>
        private static DXFont ParseFont(string text)
        {
            string[] parts = text.Split(',').Select(p => p.Trim()).ToArray();
            float size = parts.Length > 1 ? float.Parse(new string(parts[1].TakeWhile(c => char.IsDigit(c) || c == '.').ToArray()), CultureInfo.InvariantCulture) : 9.75F;
            DXFontStyle style = DXFontStyle.Regular;
            foreach (string part in parts.Where(p => p.StartsWith("style=", StringComparison.Ordinal)))
            {
                foreach (string name in part.Substring(6).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Enum.TryParse(name, out DXFontStyle value)) style |= value;
                }
            }
            return new DXFont(parts[0], size, style);
        }

        private static void AddAttributes(XElement element, XRControl control)
        {
            if (!string.IsNullOrEmpty(control.Name)) element.Add(new XAttribute("Name", control.Name));
            if (!string.IsNullOrEmpty(control.Text)) element.Add(new XAttribute("Text", control.Text));
            if (!(control is Band))
            {
                element.Add(new XAttribute("LocationFloat", string.Format(CultureInfo.InvariantCulture, "{0},{1}", control.LocationFloat.X, control.LocationFloat.Y)));
                element.Add(new XAttribute("SizeF", string.Format(CultureInfo.InvariantCulture, "{0},{1}", control.SizeF.Width, control.SizeF.Height)));
            }
            else
            {
                element.Add(new XAttribute("HeightF", control.HeightF.ToString(CultureInfo.InvariantCulture)));
            }
        }

        private static XElement WriteControl(string itemName, XRControl control)
        {
            var element = new XElement(itemName, new XAttribute("ControlType", control.GetType().Name));
            AddAttributes(element, control);
            if (control.ExpressionBindings.Count > 0)
            {
                element.Add(new XElement("ExpressionBindings", control.ExpressionBindings.Select((b, i) => new XElement("Item" + (i + 1),
                    new XAttribute("EventName", b.EventName ?? "BeforePrint"), new XAttribute("PropertyName", b.PropertyName ?? "Text"),
                    new XAttribute("Expression", b.Expression ?? string.Empty)))));
            }
            IList children = control is XRTable table ? (IList)table.Rows : control is XRTableRow row ? (IList)row.Cells : control.Controls;
            string collection = control is XRTable ? "Rows" : control is XRTableRow ? "Cells" : "Controls";
            if (children.Count > 0)
            {
                element.Add(new XElement(collection, children.Cast<XRControl>().Select((c, i) => WriteControl("Item" + (i + 1), c))));
            }
            if (control is Band band && band.SubBands.Count > 0)
            {
                element.Add(new XElement("SubBands", band.SubBands.Select((c, i) => WriteControl("Item" + (i + 1), c))));
            }
            return element;
        }

        /// <summary>A type by "Namespace.Type[, Assembly...]", searched in the loaded assemblies when the name is not assembly-resolvable.</summary>
        internal static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            Type type = Type.GetType(typeName, false);
            if (type != null) return type;
            string fullName = typeName.Split(',')[0].Trim();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName, false);
                if (type != null) return type;
            }
            return null;
        }
    }
}
