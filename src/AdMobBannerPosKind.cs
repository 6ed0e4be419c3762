/// <summary>How MyAdMobManager places its banner on an axis.</summary>
public enum AdMobBannerPosKind
{
	CENTER
}
