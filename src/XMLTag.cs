/*
 * Tree node with a name, an untyped value and a Children array that starts empty.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class XMLTag
{
	public UnityScript.Lang.Array Children;
	public string Name;
	public object Value;

	public XMLTag(string aName, object aValue)
	{
		this.Children = new UnityScript.Lang.Array();
		this.Name = aName;
		this.Value = aValue;
	}
}
