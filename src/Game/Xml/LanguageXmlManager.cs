/*
 * XML-serializable shape of a root element holding a DataSet list of entries, each with a name
 * attribute and a value.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Game.Xml
{
	public class LanguageRecord
	{
		[XmlAttribute]
		public string name;
		public string value;
	}
	
	[XmlRootAttribute ("root", IsNullable = false)]
	public class LanguageRoot
	{
		public List<LanguageRecord> DataSet;
	}
}
