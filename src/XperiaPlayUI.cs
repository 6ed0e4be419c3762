/*
 * Drives a pulsing highlight across registered screen objects, grouped by kind and index, for
 * gamepad-style menu movement.
 * XperiaPlayUI keeps a list of entries whose hashtables hold kind, index and enable flags.
 * Navigation steps the current kind or index and skips disabled slots. ShowEffect, called
 * repeatedly, lerps the focused object's GUITextures between two colors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XperiaPlayUI
{
	public enum EFFECTKIND
	{
		Color,
		Zoom,
	}

	/// <summary>
	/// Every registered entry. Positions in this list are separate from the kind and index keys
	/// stored in each entry's hashtable, and lookups match on those keys.
	/// </summary>
	public List<XPlayUIStruct> XPlayUIQueueList = new List<XPlayUIStruct>();

	/// <summary>
	/// Current group of the highlight. Kind and index wrap within maxKind and maxIndex, which only
	/// SetObjectMaxKind and SetObjectMaxIndex refresh, not Add.
	/// </summary>
	private int kind;

	private int index;

	private int maxIndex;

	private int maxKind;

	/// <summary>
	/// Direction of the current color sweep, flipped each time a timeToEffect period ends.
	/// </summary>
	private bool effectInOut;

	private Color originalColor;

	/// <summary>
	/// 0 while no highlight is applied and 1 once ShowEffect has applied one, so turning the effect
	/// off restores colors only once.
	/// </summary>
	private int isEffect;

	private float timeToEffect = 0.4f;

	/// <summary>
	/// Real-time deadline at which the current sweep ends. Init sets it one period ahead.
	/// </summary>
	private float timeToEffectCnt = 0.0001f;

	/// <summary>
	/// GUITextures of the focused object, refilled by SetEffectGameObject and recolored by
	/// ShowEffect and SetEffectObjectColor.
	/// </summary>
	private List<GUITexture> guiTextureList = new List<GUITexture>();

	private XperiaPlayUI.EFFECTKIND effectKind;

	public int Kind
	{
		get
		{
			return this.kind;
		}
		set
		{
			this.kind = value;
		}
	}

	public int Index
	{
		get
		{
			return this.index;
		}
		set
		{
			this.index = value;
		}
	}

	public int MaxIndex
	{
		get
		{
			return this.maxIndex;
		}
		set
		{
			this.maxIndex = value;
		}
	}

	public Color OriginalColor
	{
		get
		{
			return this.originalColor;
		}
		set
		{
			this.originalColor = value;
		}
	}

	public XperiaPlayUI.EFFECTKIND EffectKind
	{
		get
		{
			return this.effectKind;
		}
		set
		{
			this.effectKind = value;
		}
	}

	public XperiaPlayUI()
	{
		this.Init();
	}

	public void Release()
	{
		this.Init();
	}

	/// <summary>
	/// Clears all entries and counters. Afterwards, callers Add entries and then call
	/// SetObjectMaxKind and SetObjectMaxIndex before navigating, otherwise both maxima stay 0.
	/// </summary>
	public void Init()
	{
		this.XPlayUIQueueList.Clear();
		this.guiTextureList.Clear();
		this.isEffect = 0;
		this.timeToEffectCnt = Time.realtimeSinceStartup + this.timeToEffect;
		this.index = 0;
		this.kind = 0;
		this.maxIndex = 0;
		this.maxKind = 0;
		this.originalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
		if (Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("XPlayUI - Init() : ");
		}
	}

	public void Add(GameObject go_, int kind_, int idx_)
	{
		this.Add(go_, kind_, idx_, true);
	}

	public void Add(GameObject go_, int kind_, int idx_, bool enable_)
	{
		Hashtable ht = new Hashtable();
		XPlayUIStruct xplayui = new XPlayUIStruct(go_, ht);
		this.Add(xplayui, kind_, idx_, enable_);
	}

	public void Add(XPlayUIStruct xplayui, int kind_, int idx_)
	{
		this.Add(xplayui, kind_, idx_, true);
	}

	/// <summary>
	/// Fills kind, index and enable only when the hashtable lacks them, so values already stored in
	/// a passed XPlayUIStruct take precedence over the arguments.
	/// </summary>
	public void Add(XPlayUIStruct xplayui, int kind_, int idx_, bool enable_)
	{
		if (!xplayui.ht.ContainsKey("kind"))
		{
			xplayui.ht.Add("kind", kind_);
		}
		if (!xplayui.ht.ContainsKey("index"))
		{
			xplayui.ht.Add("index", idx_);
		}
		if (!xplayui.ht.ContainsKey("enable"))
		{
			xplayui.ht.Add("enable", enable_);
		}
		this.Add(xplayui);
	}

	public void Add(XPlayUIStruct xplayui)
	{
		this.XPlayUIQueueList.Add(xplayui);
	}

	/// <summary>
	/// Returns false and changes nothing when idx_ is at or past the list's end.
	/// </summary>
	public bool RemoveAt(int idx_)
	{
		if (idx_ < this.XPlayUIQueueList.Count)
		{
			this.XPlayUIQueueList.RemoveAt(idx_);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Here idx_ is a position in XPlayUIQueueList, not the stored index key. The three-argument
	/// overload matches by kind and index instead.
	/// </summary>
	public void ChangeObjectEnable(int idx_, bool enable_)
	{
		if (idx_ < this.XPlayUIQueueList.Count)
		{
			this.XPlayUIQueueList[idx_].ht["enable"] = enable_;
		}
	}

	public void ChangeObjectEnable(int kind_, int idx_, bool enable_)
	{
		foreach (XPlayUIStruct current in this.XPlayUIQueueList)
		{
			if ((int)current.ht["kind"] == kind_ && (int)current.ht["index"] == idx_)
			{
				current.ht["enable"] = enable_;
				break;
			}
		}
	}

	/// <summary>
	/// Steps index forward or backward, wrapping, until an enabled slot of the current kind is
	/// found. Slots with no entry count as disabled. tries caps the search at maxIndex + 1 steps,
	/// and if nothing is enabled, index stays where the last step left it. Example: maxIndex 3,
	/// index 2, slot 0 disabled, moving down gives 2, then 0 (skipped), then 1.
	/// </summary>
	public void NextIndexShowEffectObject(bool is_down_next)
	{
		int tries = 0;
		if (is_down_next)
		{
			while (true)
			{
				this.index++;
				if (this.index >= this.maxIndex)
				{
					this.index = 0;
				}
				if (this.CheckObjectEnable(this.kind, this.index))
				{
					break;
				}
				tries++;
				if (tries > this.maxIndex)
				{
					if (Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log(" NextIndexShowEffectObject() is Empty!! kind:" + this.kind);
					}
					break;
				}
			}
		}
		else
		{
			while (true)
			{
				this.index--;
				if (this.index < 0)
				{
					this.index = this.maxIndex - 1;
				}
				if (this.CheckObjectEnable(this.kind, this.index))
				{
					break;
				}
				tries++;
				if (tries > this.maxIndex)
				{
					if (Debug.isDebugBuild)
					{
						UnityEngine.Debug.Log(" NextIndexShowEffectObject() is Empty!! kind:" + this.kind);
					}
					break;
				}
			}
		}
		// Focuses whatever slot the search stopped on, including a disabled one when the cap was
		// hit.
		this.SetShowEffectObject(this.kind, this.index);
		if (Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"NextIndexShowEffectObject() kind: ",
				this.kind,
				"   , index:",
				this.index
			}));
		}
	}

	/// <summary>
	/// Changes group and resets index to 0. maxIndex is recomputed for the new kind first, so if
	/// slot 0 of the new group is disabled, NextIndexShowEffectObject searches that group's slots.
	/// </summary>
	public void NextKindShowEffectObject(bool is_down_next)
	{
		this.index = 0;
		if (is_down_next)
		{
			this.kind++;
			if (this.kind >= this.maxKind)
			{
				this.kind = 0;
			}
		}
		else
		{
			this.kind--;
			if (this.kind < 0)
			{
				this.kind = this.maxKind - 1;
			}
		}
		this.SetObjectMaxIndex(this.kind);
		this.SetShowEffectObject(this.kind, this.index);
		if (!this.CheckObjectEnable(this.kind, this.index))
		{
			this.NextIndexShowEffectObject(true);
		}
		if (Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"NextKindShowEffectObject() kind: ",
				this.kind,
				"   , index:",
				this.index
			}));
		}
	}

	/// <summary>
	/// Sets maxIndex to the highest index of that kind plus one, or 0 with no entries. Example:
	/// indexes 0 and 2 give 3, and the gap at 1 is then skipped as disabled.
	/// </summary>
	public void SetObjectMaxIndex(int kind_)
	{
		this.maxIndex = 0;
		foreach (XPlayUIStruct current in this.XPlayUIQueueList)
		{
			if ((int)current.ht["kind"] == kind_ && (int)current.ht["index"] >= this.maxIndex)
			{
				this.maxIndex = (int)current.ht["index"] + 1;
			}
		}
	}

	/// <summary>
	/// Same rule over all entries: the highest kind plus one.
	/// </summary>
	public void SetObjectMaxKind()
	{
		this.maxKind = 0;
		foreach (XPlayUIStruct current in this.XPlayUIQueueList)
		{
			if ((int)current.ht["kind"] >= this.maxKind)
			{
				this.maxKind = (int)current.ht["kind"] + 1;
			}
		}
		if (Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("SetObjectMaxKind : " + this.maxKind);
		}
	}

	/// <summary>
	/// Returns the enable flag of the first entry matching kind and index, and false when none
	/// matches.
	/// </summary>
	public bool CheckObjectEnable(int kind_, int idx_)
	{
		bool result = false;
		foreach (XPlayUIStruct current in this.XPlayUIQueueList)
		{
			if ((int)current.ht["kind"] == kind_ && (int)current.ht["index"] == idx_)
			{
				if ((bool)current.ht["enable"])
				{
					result = true;
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Restores the previously focused textures before replacing the list, so the old object does
	/// not keep its highlight color. Kind and index are stored even when no entry matches, and in
	/// that case the old list stays.
	/// </summary>
	public void SetShowEffectObject(int kind_, int idx_)
	{
		this.index = idx_;
		this.kind = kind_;
		foreach (XPlayUIStruct current in this.XPlayUIQueueList)
		{
			if ((int)current.ht["kind"] == kind_ && (int)current.ht["index"] == idx_)
			{
				this.RestoreEffectColor();
				this.SetEffectGameObject(current.go);
				break;
			}
		}
	}

	/// <summary>
	/// Collects the GUITextures on the object and its active children and records the first one's
	/// current color as the color to restore later. A null object leaves both the list and the
	/// color unchanged.
	/// </summary>
	public void SetEffectGameObject(GameObject go_)
	{
		if (go_ != null)
		{
			this.guiTextureList.Clear();
			GUITexture[] componentsInChildren = go_.GetComponentsInChildren<GUITexture>();
			foreach (GUITexture item in componentsInChildren)
			{
				this.guiTextureList.Add(item);
			}
			if (componentsInChildren.Length > 0)
			{
				this.originalColor = componentsInChildren[0].color;
			}
		}
		else if (Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("SetShowEffectObject() - gameobject  is Empty ");
		}
	}

	public void RestoreEffectColor()
	{
		this.SetEffectObjectColor(this.originalColor);
	}

	/// <summary>
	/// Stops at the first destroyed texture, so later ones in the list keep their color.
	/// </summary>
	public void SetEffectObjectColor(Color co)
	{
		if (this.guiTextureList.Count > 0)
		{
			foreach (GUITexture current in this.guiTextureList)
			{
				if (current == null)
				{
					break;
				}
				current.color = co;
			}
		}
	}

	/// <summary>
	/// Each true call advances the pulse, and a false call restores colors once. The first true
	/// call focuses the current slot. t is the elapsed fraction of the current period: with
	/// deadline 10.4 and time 10.1, t = (0.4 + 10.1 − 10.4) / 0.4 = 0.25. Past the deadline a new
	/// one is set, the direction flips and t restarts at 0, so the color swings between the clicked
	/// and focused colors every 0.4 seconds.
	/// </summary>
	public void ShowEffect(bool is_effect)
	{
		if (is_effect)
		{
			if (this.isEffect == 0)
			{
				this.SetShowEffectObject(this.kind, this.index);
				this.isEffect = 1;
			}
			float t = (this.timeToEffect + (Time.realtimeSinceStartup - this.timeToEffectCnt)) / this.timeToEffect;
			if (this.timeToEffectCnt < Time.realtimeSinceStartup)
			{
				this.timeToEffectCnt = Time.realtimeSinceStartup + this.timeToEffect;
				this.effectInOut = !this.effectInOut;
				t = 0f;
			}
			if (this.guiTextureList.Count > 0)
			{
				foreach (GUITexture current in this.guiTextureList)
				{
					if (current == null)
					{
						break;
					}
					Color color;
					if (this.effectInOut)
					{
						color = Color.Lerp(Paladin.Util.ConstParameter.COLOR_HIGH_CLICKED, Paladin.Util.ConstParameter.COLOR_HIGH_FOCUSED, t);
					}
					else
					{
						color = Color.Lerp(Paladin.Util.ConstParameter.COLOR_HIGH_FOCUSED, Paladin.Util.ConstParameter.COLOR_HIGH_CLICKED, t);
					}
					current.color = color;
				}
			}
		}
		else if (this.isEffect == 1)
		{
			this.isEffect = 0;
			this.RestoreEffectColor();
		}
	}
}
