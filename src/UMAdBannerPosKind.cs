/// <summary>How MyUMAdManager places its banner on an axis.</summary>
public enum UMAdBannerPosKind
{
	CENTER
}
