/*
 * Serializable record of one gift entry: a VIPID, text, an event value and gold.
 */
using UnityEngine;

[System.Serializable]
public class GiftDataBBS {
	public string VIPID;
	public string text;
	/// <summary>
	/// The @ prefix lets the field use the C# keyword event as its name.
	/// </summary>
	public int @event;
	public int gold;
}
