// Stand-in for the maker's B3.XmlKit, which can't be had: only what the feedback workers use.
using System.Xml;

namespace B3.XmlKit
{
	public static class XmlNodeExtensions
	{
		public static XmlNode LookupChild( this XmlNode node, string name )
		{
			return node[ name ];
		}

		public static string GetAttributeString( this XmlNode node, string name, string defaultValue )
		{
			return node.Attributes[ name ]?.Value ?? defaultValue;
		}

		public static int GetAttributeInt( this XmlNode node, string name, int defaultValue )
		{
			string value = node.GetAttributeString( name, null );
			return value == null ? defaultValue : XmlConvert.ToInt32( value );
		}

		public static double GetAttributeDouble( this XmlNode node, string name, double defaultValue )
		{
			string value = node.GetAttributeString( name, null );
			return value == null ? defaultValue : XmlConvert.ToDouble( value );
		}
	}
}
