using System.IO;
using System.Xml;

/// <summary>The SQL statements of the program, kept in SqlSentence.xml in the program's folder.</summary>
public class CXml
{
    private static XmlDocument document;

    /// <summary>The statement at an XPath such as "SqlSentence/BasicTable/SQL_SELECT_D_AREA".</summary>
    public static string GetSQL(string path)
    {
        if (document == null)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "SqlSentence.xml"));
            document = doc;
        }
        XmlNode node = document.SelectSingleNode(path);
        if (node == null)
            throw new XmlException("No SQL statement " + path);
        return node.InnerText.Trim();
    }
}
