/*
 * Reads and writes key/value add entries under appSettings in an XML file, loading the whole file
 * on each call and, when setting, saving it back over the same path.
 */
using System.Xml;

namespace AlviRia.BLL
{
    public class Xml 
	{
		public Xml()
		{}

		public void SetXmlFileValue(string xmlPath,string appKey,string appValue)
		{  
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlPath);   
			XmlNode xNode;
			XmlElement xElem1;
			XmlElement xElem2;
			xNode=doc.SelectSingleNode("//appSettings");   
			
			xElem1=FindAddElement(xNode,appKey);
			if(xElem1!=null) 
			{
				xElem1.SetAttribute("value",appValue);
			}
			else
			{
				xElem2=doc.CreateElement("add"); //appSettings/add
				xElem2.SetAttribute("key",appKey);
				xElem2.SetAttribute("value",appValue);
				xNode.AppendChild(xElem2);
			}
			doc.Save(xmlPath);
		}
		
		public void GetXmlFileValue(string xmlPath,string appKey,ref string appValue)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(xmlPath);
			XmlNode xNode;
			XmlElement xElem;
			xNode=doc.SelectSingleNode("//appSettings");
			xElem=FindAddElement(xNode,appKey);
			// When no matching key is found, appValue keeps the caller's value, which so acts as
			// the default.
			if(xElem!=null) appValue=xElem.GetAttribute("value");
		}

		private static XmlElement FindAddElement(XmlNode xNode,string appKey)
		{
			// The path begins with //, so it searches the whole document, not just below xNode;
			// the first add with a matching key, in document order, wins.
			foreach(XmlNode node in xNode.SelectNodes("//add"))
			{
				XmlElement xElem = node as XmlElement;
				if(xElem!=null && xElem.HasAttribute("key") && xElem.GetAttribute("key")==appKey) return xElem;
			}
			return null;
		}
	}
}
