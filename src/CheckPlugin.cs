/*
 * Removes a plugin's GameObject at load time when the ConstInstance flag for that plugin type is
 * off. Each plugin object carries this component with its type set in the inspector, and Awake
 * checks that type against the matching flag; types not named in the condition are always kept.
 */
using UnityEngine;

[System.Serializable]
public class CheckPlugin : MonoBehaviour 
{
	public pluginType type;

	public virtual void Awake ()
	{
		bool shouldDestroy = false;

		// The DianJin banner is kept if either the banner or the offer wall flag is on, and
		// destroyed only when both are off.
		if( 	  (type == pluginType.AdMob && !ConstInstance.useAdMob)
		   || (type == pluginType.GoogleIAB && !ConstInstance.useAndroidIAB)
		   || ( (type == pluginType.DianJinOfferBanner && !ConstInstance.useDianJinOfferBanner) && (!ConstInstance.useDianJinOfferWall))
		   || (type == pluginType.GCM && !ConstInstance.useGCM)
		   || (type == pluginType.LGIAP && !ConstInstance.useLGIAP)
		   || (type == pluginType.KTIAP && !ConstInstance.useKTIAP)
		   || (type == pluginType.TStoreIAP && !ConstInstance.useTStoreIAP)
		   || (type == pluginType.TapJoy && !ConstInstance.useTapJoy) 
		   || (type == pluginType.TNKOfferWall && !ConstInstance.useTNKOfferWall)  
		   || (type == pluginType.YijifenOfferWall && !ConstInstance.useYijifenOfferWall)
		   || (type == pluginType.GoogleGamePlay && !ConstInstance.useGPGS)
		   || (type == pluginType.VELNENO_CMIAP && !ConstInstance.useVELNENO_CMIAP)
		   || (type == pluginType.VELNENO_MMIAP && !ConstInstance.useVELNENO_MMIAP)
		   || (type == pluginType.VELNENO_CTIAP && !ConstInstance.useVELNENO_CTIAP)
		   || (type == pluginType.VELNENO_CUIAP && !ConstInstance.useVELNENO_CUIAP)
		   || (type == pluginType.VELNENO_UnionIAP && !ConstInstance.useVELNENO_UnionIAP)
		  ) shouldDestroy = true;
		
		// Destroying the whole GameObject also removes the plugin's other components with it.
		if(shouldDestroy) GameObject.Destroy(this.gameObject);
		
	}
}
