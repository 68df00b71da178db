using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace PFCoDIA.Components.GUI.NativeControls
{
    /// <summary>A dictionary that keeps its entries in the order they were added, reachable by key and by index.</summary>
    public class IndexedListDictionary
    {
        private readonly List<object> keys = new List<object>();
        private readonly List<object> values = new List<object>();

        public int Count
        {
            get { return keys.Count; }
        }

        /// <summary>The value of a key; null for a key not held. Setting a key not held adds it.</summary>
        public object this[object key]
        {
            get
            {
                int index = keys.IndexOf(key);
                return index < 0 ? null : values[index];
            }
            set
            {
                int index = keys.IndexOf(key);
                if (index < 0)
                    Add(key, value);
                else
                    values[index] = value;
            }
        }

        public void Add(object key, object value)
        {
            if (keys.Contains(key))
                throw new ArgumentException("An entry with the same key already exists.", nameof(key));
            keys.Add(key);
            values.Add(value);
        }

        public void Clear()
        {
            keys.Clear();
            values.Clear();
        }

        public object GetKeyAt(int index)
        {
            return keys[index];
        }

        public object GetValueAt(int index)
        {
            return values[index];
        }

        public void SetValueAt(int index, object value)
        {
            values[index] = value;
        }
    }

    public static class MD5Provider
    {
        /// <summary>Whether the MD5 digest of the password (UTF-8) is the reference digest.</summary>
        public static bool IsPasswordValid(string password, byte[] reference)
        {
            if (password == null || reference == null)
                return false;
            using (MD5 md5 = MD5.Create())
                return md5.ComputeHash(Encoding.UTF8.GetBytes(password)).SequenceEqual(reference);
        }
    }

    public static class AssemblyBuildTimeExtractor
    {
        /// <summary>The link time in the assembly's PE header (local time); DateTime.MinValue if it cannot be read.</summary>
        public static DateTime GetAssemblyBuildTime(Assembly assembly)
        {
            try
            {
                var header = new byte[2048];
                using (var file = new FileStream(assembly.Location, FileMode.Open, FileAccess.Read))
                    file.Read(header, 0, header.Length);
                int peOffset = BitConverter.ToInt32(header, 0x3C);
                if (peOffset < 0 || peOffset + 12 > header.Length || BitConverter.ToUInt32(header, peOffset) != 0x00004550)
                    return DateTime.MinValue;
                uint seconds = BitConverter.ToUInt32(header, peOffset + 8);
                DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
                return time > DateTime.UtcNow.AddDays(1) ? DateTime.MinValue : time.ToLocalTime();
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }
    }

    /// <summary>Saves and restores the order and widths of a ListView's columns as XML.</summary>
    public static class ListViewColumnSerializer
    {
        public static string GetListviewColumnsLayoutXml(ListView listView)
        {
            return new XElement("Columns", listView.Columns.Cast<ColumnHeader>().Select(c => new XElement("Column",
                new XAttribute("Index", c.Index), new XAttribute("DisplayIndex", c.DisplayIndex), new XAttribute("Width", c.Width)))).ToString(SaveOptions.DisableFormatting);
        }

        public static void SetListviewColumnsLayoutXml(ListView listView, string xml)
        {
            try
            {
                foreach (XElement column in XElement.Parse(xml).Elements("Column"))
                {
                    int index = (int)column.Attribute("Index");
                    if (index < 0 || index >= listView.Columns.Count)
                        continue;
                    listView.Columns[index].Width = (int)column.Attribute("Width");
                    int displayIndex = (int)column.Attribute("DisplayIndex");
                    if (displayIndex >= 0 && displayIndex < listView.Columns.Count)
                        listView.Columns[index].DisplayIndex = displayIndex;
                }
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is FormatException || e is ArgumentNullException)
            {
                // A layout that cannot be read leaves the columns as they are.
            }
        }
    }

    /// <summary>
    /// The maker's licence keys for the third-party components: a key is stored as the manifest
    /// resource "&lt;type's full name&gt;.license" of the program. None ships, so none is found.
    /// </summary>
    public static class Licenses
    {
        public static string GetLicense(Type type)
        {
            Assembly program = Assembly.GetEntryAssembly();
            using (Stream stream = program?.GetManifestResourceStream(type.FullName + ".license"))
                return stream == null ? null : new StreamReader(stream).ReadToEnd().Trim();
        }
    }
}
