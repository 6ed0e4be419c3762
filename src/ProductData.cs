/*
 * Drives one product button: it tracks focus and clicks on a custom button that wraps the texture
 * and reports them to the ProductMain owner by item index. Update relies on the button that Start
 * builds. showHaveProduct marks the item as owned, dims the button and stops its colour animation.
 */
using System;
using UnityEngine;

[Serializable]
public class ProductData : MonoBehaviour
{
	public ProductMain mainScript;
	public GUITexture buttonTexture;
	public GUITexture haveTexture;
	public bool isHave;
	/// <summary>
	/// Dimmed colour for owned items; showHaveProduct also copies it into color_focus, so focusing
	/// an owned button no longer changes its look.
	/// </summary>
	public Color color = new Color(0.2f, 0.2f, 0.2f, 0.5f);

	public Color color_focus = Paladin.Util.ConstParameter.COLOR_NORMAL;

	public int itemIndex;
	private Paladin.GUI.CustomButton button;

	public virtual void Start()
	{
		this.button = new Paladin.GUI.CustomButton(this.buttonTexture);
	}

	public virtual void Update()
	{
		// Without a main screen the button stays idle.
		if (this.mainScript != null && this.mainScript.isPause)
		{
			return;
		}
		if (this.mainScript != null && this.mainScript.waitToContinueCnt == 0 && Paladin.Util.Utility.onButtonFocused_check(this.button, this.color_focus, Paladin.Util.ConstParameter.COLOR_FOCUSED))
		{
			this.mainScript.setUIFunctionFocused(this.itemIndex);
			// The click test runs only after the focus test passes, and only while the owner's
			// waitToContinueCnt is zero.
			if (Paladin.Util.Utility.onButtonClicked_check(this.button, Paladin.Util.ConstParameter.COLOR_FOCUSED, Paladin.Util.ConstParameter.COLOR_CLICKED))
			{
				this.OnButtonChooseProduct();
			}
		}
	}

	public virtual void OnButtonChooseProduct()
	{
		if (this.mainScript != null)
		{
			this.mainScript.PlaySound(0);
			this.mainScript.OnButtonChoose(this.itemIndex, this.isHave);
		}
	}

	public virtual void showHaveProduct()
	{
		if (this.haveTexture != null)
		{
			this.haveTexture.enabled = true;
		}
		this.isHave = true;
		this.buttonTexture.color = this.color;
		this.color_focus = this.color;
		this.splash(false);
	}

	public virtual void splash(bool _splash)
	{
		ColorAutoChange colorAutoChange = this.buttonTexture.GetComponent(typeof(ColorAutoChange)) as ColorAutoChange;
		if (colorAutoChange != null)
		{
			colorAutoChange.enabled = _splash;
		}
	}
}
