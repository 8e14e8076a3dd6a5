using System.Xml;

namespace PerioS
{
	// reads and writes the value attribute of a node of an XML configuration file
	public class Config
	{
		public string cfgFile;

		public string GetValue(string xpath)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(cfgFile);
			// Each call reads the file afresh. A missing node or value attribute throws
			// NullReferenceException.
			return doc.SelectSingleNode(xpath).Attributes["value"].Value;
		}

		public void SetValue(string xpath, string value)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(cfgFile);
			((XmlElement)doc.SelectSingleNode(xpath)).SetAttribute("value", value);
			doc.Save(cfgFile);
		}
	}
}
