/// <summary>Holds the compiler-named delegate types the scripts use.</summary>
public class CompilerGenerated {
	/// <summary>The IAP confirm page's answer: true when the player chose to buy.</summary>
	public delegate void et(bool clickBuy);
}
