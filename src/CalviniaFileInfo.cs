/*
 * Holds a file chunk record (name, length, offset and bytes) and turns lists of these records into
 * XML and back. ToXml builds a Root element with one Item per record, and each Item has Name,
 * Length, Offset and Data children that carry the values as text. ToList reads each child of the
 * first Root back into a record. Data travels as Latin-1 text in both directions, one character a
 * byte, and an empty Data element stands for a null array.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Calvinia.Contracts.DataProvider
{
    /// <summary>
    /// 文件信息
    /// </summary>
    [Serializable]
    public class CalviniaFileInfo
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private long _length;
        public long Length
        {
            get { return _length; }
            set { _length = value; }
        }
        private long _offset;
        public long Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }
        private byte[] _data;
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }
    }
    /// <summary>
    /// 文件转换
    /// </summary>
    public static class CalviniaFileConvert
    {
        /// <summary>
        /// 文件信息 List 转 Xml
        /// </summary>
        public static string ToXml(List<CalviniaFileInfo> List)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml("<Root></Root>");
            foreach (CalviniaFileInfo i in List)
            {
                XmlElement item = xdoc.CreateElement("Item");
                XmlElement name = xdoc.CreateElement("Name");
                name.InnerText = i.Name;
                item.AppendChild(name);
                XmlElement length = xdoc.CreateElement("Length");
                length.InnerText = i.Length.ToString();
                item.AppendChild(length);
                XmlElement offset = xdoc.CreateElement("Offset");
                offset.InnerText = i.Offset.ToString();
                item.AppendChild(offset);
                XmlElement data = xdoc.CreateElement("Data");
                // A null Data still gets an empty Data element, so ToList always finds the child
                // and reads it back as null.
                if(i.Data != null)
                    data.InnerText = Encoding.Latin1.GetString(i.Data);
                item.AppendChild(data);
                xdoc.DocumentElement.AppendChild(item);
            }
            // InnerXml returns the markup with no XML declaration, such as
            // <Root><Item><Name>a</Name>...</Item></Root>.
            return xdoc.InnerXml;
        }
        /// <summary>
        /// Xml 转 文件信息 List
        /// </summary>
        public static List<CalviniaFileInfo> ToList(string XmlStr)
        {
            try
            {
                List<CalviniaFileInfo> dataSet = new List<CalviniaFileInfo>();
                // Null or empty input gives an empty list instead of a parse error.
                if (XmlStr == "" || XmlStr == null)
                    return dataSet;
                XmlDocument xdoc = new XmlDocument();
                // With no resolver set, external entities and DTDs are not fetched while loading.
                xdoc.XmlResolver = null;
                xdoc.LoadXml(XmlStr);
                // Every child node of the first Root counts as a record. If a child lacks Name,
                // Length, Offset or Data, the indexer returns null and the read throws.
                foreach (XmlNode xn in xdoc.GetElementsByTagName("Root").Item(0).ChildNodes)
                {
                    CalviniaFileInfo fileinfo = new CalviniaFileInfo();
                    fileinfo.Name = UnescapeAngleBrackets(xn["Name"].InnerText);
                    fileinfo.Length = long.Parse(xn["Length"].InnerText);
                    fileinfo.Offset = long.Parse(xn["Offset"].InnerText);
                    // Empty text leaves Data null, which matches what ToXml writes for a null
                    // array.
                    if (xn["Data"].InnerText != "")
                        fileinfo.Data = Encoding.Latin1.GetBytes(xn["Data"].InnerText);

                    dataSet.Add(fileinfo);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// This runs after InnerText has already unescaped entities, so it replaces any literal
        /// "&amp;lt;" and "&amp;gt;" left in the text. For example, a name read as "a&amp;lt;b"
        /// becomes "a&lt;b".
        /// </summary>
        private static string UnescapeAngleBrackets(string text)
        {
            text = text.Replace("&lt;", "<");
            text = text.Replace("&gt;", ">");
            return text;
        }
    }
}
