/*
 * Runs a promotion page with three buttons: 0 closes it, and 1 and 2 open store pages. Input comes
 * from the navigation object taken from ConstInstance, which moves a highlight and fires on the X
 * button, or from touch focus and clicks on the custom buttons built in Awake. Each choice plays a
 * sound through the stored MainMenuHandler, reports to ConstInstance.receivedPromotion, unpauses
 * that handler and destroys this object. setDisplayData must run before any choice, because sound
 * and unpause go through the handler it stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PromotionHandler : MonoBehaviour
{
	/// <summary>
	/// Slot order is fixed: 0 is Later, and 1 and 2 are the downloads. Start and Update index 0 to
	/// 2 directly, so at least three textures are needed.
	/// </summary>
	public GUITexture[] buttonTextures = new GUITexture[3];
	private Paladin.GUI.CustomButton[] pageButtons;
	private object prePageHandler;
	private int handlerIndex;
	protected XperiaPlayInput xplayInput;
	protected XperiaPlayUI xplayUI;
	private bool isDraging;

	public virtual void Awake()
	{
		// One wrapper per texture, at the same index as buttonTextures.
		this.pageButtons = new Paladin.GUI.CustomButton[this.buttonTextures.Length];
		for (int i = 0; i < this.pageButtons.Length; i++)
		{
			this.pageButtons[i] = new Paladin.GUI.CustomButton(this.buttonTextures[i]);
		}
		this.xplayInput = ConstInstance.GetXPlayInputObject();
		this.xplayUI = ConstInstance.GetXPlayUIObject();
	}

	public virtual void Start()
	{
		if (this.xplayUI != null)
		{
			this.xplayUI.Init();
			// Registers the three buttons in kind 0 at indices 0 to 2, then highlights index 1, so
			// the first download button starts selected.
			this.xplayUI.Add(this.buttonTextures[0].gameObject, 0, 0);
			this.xplayUI.Add(this.buttonTextures[1].gameObject, 0, 1);
			this.xplayUI.Add(this.buttonTextures[2].gameObject, 0, 2);
			this.xplayUI.SetObjectMaxKind();
			this.xplayUI.SetObjectMaxIndex(0);
			this.xplayUI.SetShowEffectObject(0, 1);
		}
	}

	public virtual void setDisplayData(GameObject gameObject)
	{
		this.prePageHandler = gameObject.GetComponent(typeof(MainMenuHandler)) as MainMenuHandler;
		if (this.prePageHandler != null)
		{
			// Index 0 marks the stored handler as a MainMenuHandler; HandlerPlaySound and
			// HandlerSetPause act only for that index.
			this.handlerIndex = 0;
		}
	}

	public virtual void showPage(bool isShow)
	{
		base.gameObject.SetActiveRecursively(isShow);
	}

	public virtual void Reset()
	{
		this.isDraging = false;
	}

	public virtual void Update()
	{
		// Back acts like Later and skips all other input for this frame.
		if (Paladin.Util.Utility.onBack_check())
		{
			this.OnButtonLater();
			return;
		}
		// Treated as keyboard mode when no input object exists.
		bool isKeyboardUI = true;
		if (this.xplayInput != null)
		{
			isKeyboardUI = this.xplayInput.GetKeyboardState();
		}
		if (this.xplayUI != null)
		{
			this.xplayUI.ShowEffect(isKeyboardUI);
			if (Paladin.Util.Utility.onXBtn_check())
			{
				if (this.xplayUI.Index == 0)
				{
					this.OnButtonLater();
				}
				else if (this.xplayUI.Index == 1)
				{
					this.OnButtonDownload2();
				}
				else if (this.xplayUI.Index == 2)
				{
					this.OnButtonDownloadZ();
				}
			}
			if (Paladin.Util.Utility.onUpArrow_check() || Paladin.Util.Utility.onLeftArrow_check())
			{
				this.xplayUI.NextIndexShowEffectObject(false);
			}
			else if (Paladin.Util.Utility.onDownArrow_check() || Paladin.Util.Utility.onRightArrow_check())
			{
				this.xplayUI.NextIndexShowEffectObject(true);
			}
		}
		if (!this.isDraging)
		{
			for (int i = 0; i < this.pageButtons.Length; i++)
			{
				// The first focused button wins, and the break ensures at most one button is
				// handled per frame.
				if (Paladin.Util.Utility.onButtonFocused_check(this.pageButtons[i], Paladin.Util.ConstParameter.COLOR_NORMAL, Paladin.Util.ConstParameter.COLOR_FOCUSED))
				{
					if (this.xplayUI != null)
					{
						// Touch focus moves the keyboard highlight to the same button, so both
						// input modes agree on the selection.
						if (this.xplayUI.Index != i)
						{
							this.xplayUI.SetShowEffectObject(0, i);
							this.xplayUI.OriginalColor = Paladin.Util.ConstParameter.COLOR_NORMAL;
							this.xplayUI.SetObjectMaxIndex(0);
						}
					}
					if (Paladin.Util.Utility.onButtonClicked_check(this.pageButtons[i], false, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
					{
						switch (i)
						{
						case 0:
							this.OnButtonLater();
							break;
						case 1:
							this.OnButtonDownload2();
							break;
						case 2:
							this.OnButtonDownloadZ();
							break;
						}
					}
					break;
				}
			}
		}
	}

	public virtual void showPrePage()
	{
		this.showPage(false);
		this.HandlerSetPause(false);
		// Unpausing before the destroy lets the previous page resume.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public virtual void HandlerPlaySound(int idx)
	{
		if (this.handlerIndex == 0)
		{
			(this.prePageHandler as MainMenuHandler).PlaySound(idx);
		}
	}

	public virtual void HandlerSetPause(bool ispause)
	{
		if (this.handlerIndex == 0)
		{
			(this.prePageHandler as MainMenuHandler).setPause(ispause);
		}
	}

	public virtual void OnButtonLater()
	{
		this.HandlerPlaySound(1);
		// The analytics event is logged only when ConstInstance enables it.
		if (ConstInstance.useFlurry)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Select", "Later");
			Prime31.FlurryAnalytics.logEvent("Download More", dictionary);
		}
		ConstInstance.receivedPromotion(false);
		this.showPrePage();
	}

	public virtual void OnButtonDownload2()
	{
		this.HandlerPlaySound(0);
		string url;
		// en_US, ja_JP, zh_CN and zh_TW each have their own store page. Any other locale leaves
		// url empty, so nothing opens, but the choice is still recorded and the page still closes.
		if (ConstInstance.buildLocal != Local.en_US)
		{
			if (ConstInstance.buildLocal == Local.ja_JP)
			{
				url = "market://details?id=com.example.shooter2jp";
			}
			else if (ConstInstance.buildLocal == Local.zh_CN)
			{
				url = "market://details?id=com.example.shooter2cn";
			}
			else if (ConstInstance.buildLocal == Local.zh_TW)
			{
				url = "market://details?id=com.example.shooter2tw";
			}
			else
			{
				url = string.Empty;
			}
		}
		else
		{
			url = "market://details?id=com.example.shooter2";
		}
		if (ConstInstance.useFlurry)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Select", "GS2");
			Prime31.FlurryAnalytics.logEvent("Download More", dictionary);
		}
		if (url != string.Empty)
		{
			Application.OpenURL(url);
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("OnButtonDownload, webURL=" + url);
		}
		ConstInstance.receivedPromotion(true);
		this.showPrePage();
	}

	public virtual void OnButtonDownloadZ()
	{
		this.HandlerPlaySound(0);
		string url = "market://details?id=com.example.shooterzombie";
		if (ConstInstance.useFlurry)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("Select", "GSZ");
			Prime31.FlurryAnalytics.logEvent("Download More", dictionary);
		}
		if (url != string.Empty)
		{
			Application.OpenURL(url);
		}
		if (Debug.isDebugBuild)
		{
			Debug.Log("OnButtonDownload, webURL=" + url);
		}
		ConstInstance.receivedPromotion(true);
		this.showPrePage();
	}
}
