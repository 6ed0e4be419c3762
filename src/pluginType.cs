/// <summary>The plugins a build may switch on; CheckPlugin removes the object of one that ConstInstance switches off.</summary>
public enum pluginType {
	AdMob,
	GoogleIAB,
	DianJinOfferBanner,
	GCM,
	LGIAP,
	KTIAP,
	TStoreIAP,
	TapJoy,
	TNKOfferWall,
	YijifenOfferWall,
	GoogleGamePlay,
	VELNENO_CMIAP,
	VELNENO_MMIAP,
	VELNENO_CTIAP,
	VELNENO_CUIAP,
	VELNENO_UnionIAP
}
