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
		int num = aXMLString.IndexOf("<" + aElementName + ">");
		int num2 = aXMLString.IndexOf("</" + aElementName + ">");
		// Returns null when either tag is missing or the close tag comes before the open tag.
		if (num > -1 && num2 > num)
		{
			// 2 counts the '<' and '>' of the open tag, so for "MSG" the content starts 5 past
			// num.
			int num3 = num + 2 + aElementName.Length;
			int num4 = num2 - num3;
			string text = aXMLString.Substring(num3, num4);
			text = text.Trim();
			// Splits on commas only; entries keep inner spaces and empty entries stay in the
			// array.
			string[] array = text.Split(new char[]
			{
				","[0]
			});
			return array;
		}
		return null;
	}
}
