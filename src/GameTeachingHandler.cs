/*
 * Holds the tutorial's overlay graphics and gives other code a switch to show or hide each hint.
 * The step background moves through stepTexture, one image each time it is shown. Awake only logs
 * missing references in debug builds, and Start hides the background.
 */
using UnityEngine;

[System.Serializable]
public class GameTeachingHandler : MonoBehaviour {

	/// <summary>
	/// Index of the next stepTexture to show; it advances each time the background is shown.
	/// </summary>
	private int idxTexture = 0;
	public Texture[] stepTexture;
	
	public GUITexture stepBG;
	public GUITexture aim;
	public GUITexture switchw;
	public GUITexture grenade;
	public GUITexture fire;
	public GUITexture reload;
	public GUITexture enemy;
	
	void Awake () {
		if( stepBG == null ) if( Debug.isDebugBuild ) Debug.LogError("stepBG GUITexture is Empty!");
		if( aim == null ) if( Debug.isDebugBuild ) Debug.LogError("aim GUITexture is Empty!");
		if( switchw == null ) if( Debug.isDebugBuild ) Debug.LogError("switchw GUITexture is Empty!");
		if( grenade == null ) if( Debug.isDebugBuild ) Debug.LogError("grenade GUITexture is Empty!");
		if( fire == null ) if( Debug.isDebugBuild ) Debug.LogError("fire GUITexture is Empty!");
		if( reload == null ) if( Debug.isDebugBuild ) Debug.LogError("reload GUITexture is Empty!");
		if( enemy == null ) if( Debug.isDebugBuild ) Debug.LogError("enemy GUITexture is Empty!");
	}
    
	void Start () {
		stepBG.enabled = false;
	}
	
	void Update () {
		
	}
	
	//StepBG
	public void SetStepBGNext() {
		// Calls alternate: a hidden background gets the next texture and is shown, and a shown one
		// is hidden. The first call shows texture 0, the second hides it, and the third shows
		// texture 1.
		if( !stepBG.enabled ) {
			SetStepBGTexture( idxTexture++ );
			EnableStepBGTexture( true );
		} else EnableStepBGTexture( false );
	}
	
	public void SetStepBGTexture( int idx ) {
		// Past the end of the array the texture is left as it is, so the last image stays on later
		// shows.
		if( idx >= stepTexture.Length ) return;
		
		stepBG.texture = stepTexture[ idx ];
	}
	
	public void EnableStepBGTexture( bool is_enable ) { stepBG.enabled = is_enable; }
	
	//Aim
	public void EnableAimTexture( bool is_enable ) { aim.enabled = is_enable; }
	
	//SwitchW
	public void EnableSwitchWTexture( bool is_enable ) { switchw.enabled = is_enable; }
	
	//Grenade
	public void EnableGrenadeTexture( bool is_enable ) { grenade.enabled = is_enable; }
	
	//Fire
	public void EnableFireTexture( bool is_enable ) { fire.enabled = is_enable; }
	
	//Reload
	public void EnableReloadTexture( bool is_enable ) { reload.enabled = is_enable; }
	
	//Enemy
	public void EnableEnemyTexture( bool is_enable, Vector3 _pos ) {
		// A zero position leaves the marker where it was and only toggles it.
		if( _pos != Vector3.zero ) {
			Vector3 v3 = Camera.main.WorldToScreenPoint( _pos );
			Rect inset = enemy.pixelInset;
			// The marker sits 100 pixels left of and above the target's screen point and is
			// clamped only horizontally; on an 800-wide screen with a 200-wide inset, x stays
			// within 0 to 600.
			inset.x = v3.x - 100;
			inset.y = v3.y + 100; 
			
			if( inset.x < 0 ) inset.x = 0;
			else if( inset.x > Screen.width - inset.width ) inset.x = Screen.width - inset.width;
			enemy.pixelInset = inset;
		}
		enemy.enabled = is_enable;
	}
}
