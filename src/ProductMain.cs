using UnityEngine;
using System.Collections;

/// <summary>
/// Product store: its ProductData buttons choose a product, whose purchase goes through IAPData. Owned
/// products are dimmed; input waits while a purchase runs and a few frames after it.
/// </summary>
[System.Serializable]
public class ProductMain : MonoBehaviour
{
	public ProductData[] products = new ProductData[0];
	public AudioDynamicObject playSoundScript;
	
	public bool isPause = false;
	// Frames left before the buttons take input again after a purchase.
	public int waitToContinueCnt = 0;
	public int waitToContinueFrames = 10;
	
	private int focusedIndex = -1;
	
	public virtual void Start()
	{
		for(int i = 0; i < products.Length; i++)
		{
			if(IAPData.instance.getItemStatus(products[i].itemIndex))
				products[i].showHaveProduct();
			else
				products[i].splash(true);
		}
	}
	
	public virtual void Update()
	{
		if(waitToContinueCnt > 0) waitToContinueCnt--;
		// Back fades to the scene the store was opened from.
		if(!isPause && !ConstInstance.isFadeLoadingLevel && Paladin.Util.Utility.onBack_check())
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(ConstInstance.beforeSceneName, 0.5f);
	}
	
	public virtual void PlaySound(int idx)
	{
		if(playSoundScript != null)
			playSoundScript.PlaySound(idx);
	}
	
	/// <summary>The product under the pointer takes the focus.</summary>
	public virtual void setUIFunctionFocused(int itemIndex)
	{
		focusedIndex = itemIndex;
	}
	
	public virtual void OnButtonChoose(int itemIndex, bool isHave)
	{
		// An owned product is not bought again.
		if(isHave) return;
		StartCoroutine(doPurchase(itemIndex));
	}
	
	public virtual IEnumerator doPurchase(int itemIndex)
	{
		isPause = true;
		yield return StartCoroutine(IAPData.instance.doItemPurchase(itemIndex));
		if(Debug.isDebugBuild) Debug.Log("ProductMain doPurchase(" + itemIndex + "), isPurchaseSucceeded: " + IAPData.instance.isPurchaseSucceeded());
		if(IAPData.instance.isPurchaseSucceeded())
		{
			IAPData.instance.PurchaseWork(itemIndex);
			foreach(ProductData product in products)
				if(product.itemIndex == itemIndex && IAPData.instance.getItemStatus(itemIndex))
					product.showHaveProduct();
		}
		waitToContinueCnt = waitToContinueFrames;
		isPause = false;
	}
}
