/*
 * Extracts the text between the first <MSG> and the first </MSG>, trims it and splits it on
 * commas.
 */
using System;
using UnityEngine;

[Serializable]
public class XMLParser
{
	public virtual string[] ParseString(string aXMLString)
	{
		return this.GetElementAttributes(aXMLString, "MSG");
	}

	private string[] GetElementAttributes(string aXMLString, string aElementName)
	{
		int openIndex = aXMLString.IndexOf("<" + aElementName + ">");
		int closeIndex = aXMLString.IndexOf("</" + aElementName + ">");
		// Returns null when either tag is missing or the close tag comes first.
		if (openIndex > -1 && closeIndex > openIndex)
		{
			// 2 counts the '<' and '>' of the open tag, so for "MSG" the content starts 5 past
			// openIndex.
			int contentStart = openIndex + 2 + aElementName.Length;
			int contentLength = closeIndex - contentStart;
			string content = aXMLString.Substring(contentStart, contentLength);
			// Only the whole content is trimmed: " a, b " becomes "a, b", which splits into "a"
			// and " b".
			content = content.Trim();
			return content.Split(new char[]
			{
				","[0]
			});
		}
		return null;
	}
}
