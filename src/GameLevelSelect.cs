using UnityEngine;

/// <summary>The level select screen; the unlock pop-up shows a stage with its thumbnail named here.</summary>
[System.Serializable]
public class GameLevelSelect : MonoBehaviour {
	/// <summary>Thumbnail suffix of each open stage ("GUI/btn_stage_" + suffix), by [GameMode][stage].</summary>
	public static string[][] MainLevelEnableTexture = new string[][] {
		new string[] { "01", "02", "03" },
		new string[] { "01", "02", "03" },
		new string[] { "S01", "S02" },
	};
}
