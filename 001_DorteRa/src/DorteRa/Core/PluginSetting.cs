/*
 * Converts plugin settings between a NameValueCollection and flat XML: one root element whose
 * children are named after lowercased keys and hold the values.
 */
using System;
using System.Xml;
using System.Collections.Specialized;
using System.IO;

namespace DorteRa.Core
{
	public class PluginSetting
	{

		/// <summary>
		/// Writes one child element per non-empty value, so a key with several values repeats its
		/// element; empty keys and values are dropped. A null or empty collection returns null.
		/// </summary>
		public static string ParamToParamText(string rootName, NameValueCollection param)
		{
			if (string.IsNullOrEmpty(rootName))
			{
				throw new ArgumentNullException("rootName");
			}
			string setting;
			if (param != null && param.Count > 0)
			{
				using (StringWriter sw = new StringWriter())
				{
					using (XmlTextWriter w = new XmlTextWriter(sw))
					{
						w.WriteStartDocument();
						w.WriteStartElement(rootName);
						foreach (string key in param)
						{
							if (!string.IsNullOrEmpty(key) && param.Get(key) != null)
							{
								foreach (string value in param.GetValues(key))
								{
									if (!string.IsNullOrEmpty(value))
									{
										w.WriteElementString(key.ToLower(), value); 
									}
								}
							}
						}
						w.WriteEndElement();
						w.WriteEndDocument();
					}
					setting = sw.ToString();
				}
			}
			else
			{
				return null;
			}

			return setting;
		}

		/// <summary>
		/// Bad XML does not throw: DTDs and external resolution are disabled, and a parse error
		/// stops reading and returns what was collected.
		/// </summary>
		public static NameValueCollection ParamTextToParam(string paramText)
		{
			if (string.IsNullOrEmpty(paramText))
			{
				return new NameValueCollection();
			}
			var ret = new NameValueCollection();
			try
			{
				XmlTextReader w = new XmlTextReader(new StringReader(paramText));
				w.DtdProcessing = DtdProcessing.Prohibit;
				w.XmlResolver = null;
				if (w.Read())
				{
					string settingName;
					string parseStr;
					// After a successful ReadElementString the reader already sits on the next
					// node, so the loop condition skips Read then, which would otherwise jump over
					// a sibling.
					do
					{
						settingName = w.Name;
						parseStr = null;
						// Example "<cfg><Host>a</Host></cfg>": ReadElementString on cfg throws
						// because it has child elements, the inner catch swallows that, and Read
						// moves on to Host, stored as "host"="a".
						if (w.IsStartElement())
						{
							try
							{
								parseStr = w.ReadElementString(settingName);
								if (!string.IsNullOrEmpty(parseStr))
								{
									ret.Add(settingName.ToLower(), parseStr); 
								}
							}
							catch (XmlException)
							{ }
						}
					} while (parseStr != null || w.Read());
				}
			}
			catch (XmlException)
			{ }
			return ret;
		}
	}
}
