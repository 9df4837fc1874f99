// Stands in for OLVColumn of the ObjectListView library (namespace BrightIdeasSoftware): a column that reads
// its cell value from each row object through AspectGetter or AspectName (a dotted path of properties,
// fields or parameterless methods), formats it, finds its image and writes edited values back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public AspectGetterDelegate AspectGetter { get; set; }
        public AspectPutterDelegate AspectPutter { get; set; }
        /// <summary>Composite format string for the value, e.g. "{0:0.00}".</summary>
        public string AspectToStringFormat { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        /// <summary>Aspect path giving the image index or key, used when ImageGetter is null.</summary>
        public string ImageAspectName { get; set; }

        public bool IsEditable { get; set; } = true;
        /// <summary>Whether RebuildColumns shows this column.</summary>
        public bool IsVisible { get; set; } = true;
        /// <summary>Display position the column takes when RebuildColumns shows it (-1: at the end).</summary>
        public int LastDisplayIndex { get; set; } = -1;
        /// <summary>Limits on user resizing; zero or less means no limit.</summary>
        public int MinimumWidth { get; set; } = -1;
        public int MaximumWidth { get; set; } = -1;
        /// <summary>The cell shows a check box for a bool value.</summary>
        public bool CheckBoxes { get; set; }
        /// <summary>A null value shows an indeterminate check box.</summary>
        public bool TriStateCheckBoxes { get; set; }
        public bool Sortable { get; set; } = true;
        public bool? CellEditUseWholeCell { get; set; }
        public Rectangle? CellPadding { get; set; }
        /// <summary>Key of the header image in the list's SmallImageList.</summary>
        public string HeaderImageKey { get; set; }
        public bool ShowTextInHeader { get; set; } = true;
        public HorizontalAlignment? HeaderTextAlign { get; set; }

        // Set by the forms' designer code only.
        public bool Groupable { get; set; } = true;
        public bool Searchable { get; set; } = true;
        public bool Hideable { get; set; } = true;
        public bool UseFiltering { get; set; } = true;
        public string ToolTipText { get; set; }

        /// <summary>The value this column shows for a row object.</summary>
        public object GetValue(object rowObject)
        {
            if (AspectGetter != null)
                return AspectGetter(rowObject);
            if (string.IsNullOrEmpty(AspectName))
                return null;
            return Munger.Get(rowObject, AspectName);
        }

        /// <summary>The text this column shows for a row object.</summary>
        public string GetStringValue(object rowObject)
        {
            object value = GetValue(rowObject);
            if (value == null)
                return "";
            if (!string.IsNullOrEmpty(AspectToStringFormat))
                return string.Format(AspectToStringFormat, value);
            return value.ToString();
        }

        /// <summary>Writes a value into a row object through AspectPutter or AspectName.</summary>
        public void PutValue(object rowObject, object newValue)
        {
            if (AspectPutter != null)
                AspectPutter(rowObject, newValue);
            else if (!string.IsNullOrEmpty(AspectName))
                Munger.Put(rowObject, AspectName, newValue);
        }

        /// <summary>Image index (int), key (string) or Image for a row object, or null.</summary>
        internal object GetImageSelector(object rowObject)
        {
            if (ImageGetter != null)
                return ImageGetter(rowObject);
            if (!string.IsNullOrEmpty(ImageAspectName))
                return Munger.Get(rowObject, ImageAspectName);
            return null;
        }
    }

    /// <summary>Reads and writes dotted aspect paths by reflection.</summary>
    internal static class Munger
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly Dictionary<Tuple<Type, string>, MemberInfo> Cache = new Dictionary<Tuple<Type, string>, MemberInfo>();

        public static object Get(object target, string path)
        {
            foreach (string part in path.Split('.'))
            {
                if (target == null)
                    return null;
                MemberInfo member = Find(target.GetType(), part);
                if (member == null)
                    return null;
                target = Read(member, target);
            }
            return target;
        }

        public static void Put(object target, string path, object value)
        {
            int dot = path.LastIndexOf('.');
            if (dot > 0)
                target = Get(target, path.Substring(0, dot));
            if (target == null)
                return;
            MemberInfo member = Find(target.GetType(), path.Substring(dot + 1));
            PropertyInfo property = member as PropertyInfo;
            FieldInfo field = member as FieldInfo;
            if (property != null && property.CanWrite)
            {
                if (TryConvert(value, property.PropertyType, out object converted))
                    property.SetValue(target, converted, null);
            }
            else if (field != null)
            {
                if (TryConvert(value, field.FieldType, out object converted))
                    field.SetValue(target, converted);
            }
        }

        /// <summary>Converts an edited value (often the editor's text) to the type of the aspect.</summary>
        internal static bool TryConvert(object value, Type type, out object result)
        {
            result = value;
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return !type.IsValueType || underlying != type;
            if (type.IsInstanceOfType(value))
                return true;
            try
            {
                if (underlying.IsEnum)
                    result = value is string ? Enum.Parse(underlying, (string)value) : Enum.ToObject(underlying, value);
                else if (underlying == typeof(string))
                    result = value.ToString();
                else
                    result = Convert.ChangeType(value, underlying, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
            {
                return false;
            }
        }

        private static MemberInfo Find(Type type, string name)
        {
            var key = Tuple.Create(type, name);
            lock (Cache)
            {
                if (Cache.TryGetValue(key, out MemberInfo found))
                    return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    const BindingFlags declared = Flags | BindingFlags.DeclaredOnly;
                    PropertyInfo property = Array.Find(t.GetProperties(declared), p => p.Name == name && p.GetIndexParameters().Length == 0);
                    if (property != null)
                        found = property;
                    else if (t.GetField(name, declared) != null)
                        found = t.GetField(name, declared);
                    else
                        found = Array.Find(t.GetMethods(declared), m => m.Name == name && m.GetParameters().Length == 0 && m.ReturnType != typeof(void));
                }
                Cache[key] = found;
                return found;
            }
        }

        private static object Read(MemberInfo member, object target)
        {
            if (member is PropertyInfo property)
                return property.GetValue(target, null);
            if (member is FieldInfo field)
                return field.GetValue(target);
            return ((MethodInfo)member).Invoke(target, null);
        }
    }
}
