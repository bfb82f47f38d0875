// The data files are plain XML (DESIGN.md "Data files"); attributes, comments and the whitespace
// between tags are ignored, and every value is the text of a leaf element.
//  - Settings (SystemCfg, SystemSwitch, a map's client cfg, the URL cfg): the root's children are
//    named after the properties they set, e.g. <SystemCfg><targetFrame>30</targetFrame></SystemCfg>.
//  - Tables (TData classes, read by LoadIntMap): each child of the root is a row, each child of a
//    row a column named after the property it sets; every row has an int <id>, e.g.
//    <flower><row><id>1</id><exp>0,99</exp><scale>1,1.5</scale><phrase>1</phrase></row></flower>.
//    Root and row tag names are free. Lists are "a,b,c", maps "k:v,k:v", colours "#rrggbb"
//    (CommonUtils.GetValue).
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

public static class XMLParser
{
    /// <summary>Parses XML text into a SecurityElement tree; null for empty text.</summary>
    public static SecurityElement LoadXML(string xml)
    {
        if (string.IsNullOrEmpty(xml)) return null;
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml.TrimStart('\uFEFF'));
        return ToElement(doc.DocumentElement);
    }

    /// <summary>Loads an XML file from outside the packaged data (e.g. persistentDataPath); null if it is absent.</summary>
    public static SecurityElement LoadOutter(string path)
    {
        if (!File.Exists(path)) return null;
        return LoadXML(File.ReadAllText(path));
    }

    /// <summary>
    /// Rows of a table keyed by their id, each as column -> text (an empty cell gives "").
    /// Rows without an int id, and repeats of an id, are logged and skipped.
    /// </summary>
    public static Dictionary<int, Dictionary<string, string>> LoadIntMap(SecurityElement xml, string fileName)
    {
        Dictionary<int, Dictionary<string, string>> map = new Dictionary<int, Dictionary<string, string>>();
        if (xml == null || xml.Children == null) return map;
        foreach (SecurityElement row in xml.Children)
        {
            Dictionary<string, string> columns = new Dictionary<string, string>();
            if (row.Children != null)
            {
                foreach (SecurityElement column in row.Children)
                    columns[column.Tag] = column.Text ?? "";
            }
            string idText;
            int id;
            if (!columns.TryGetValue("id", out idText) || !int.TryParse(idText.Trim(), out id))
            {
                OutLog.Error(null, fileName + ": row without an int id skipped");
                continue;
            }
            if (map.ContainsKey(id))
            {
                OutLog.Error(null, fileName + ": id " + id + " repeated, later row skipped");
                continue;
            }
            map.Add(id, columns);
        }
        return map;
    }

    private static SecurityElement ToElement(XmlElement node)
    {
        SecurityElement element = new SecurityElement(node.Name);
        bool hasChild = false;
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child is XmlElement)
            {
                element.AddChild(ToElement((XmlElement)child));
                hasChild = true;
            }
        }
        // SecurityElement keeps its text escaped and hands it back unescaped through Text.
        if (!hasChild && node.InnerText.Length > 0)
            element.Text = SecurityElement.Escape(node.InnerText);
        return element;
    }
}
