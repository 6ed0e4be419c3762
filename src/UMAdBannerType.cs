/// <summary>The banner sizes MyUMAdManager asks for on a phone and on an iPad.</summary>
public enum UMAdBannerType
{
	Phone_320x52,
	iPad_480x75
}
