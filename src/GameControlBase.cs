/*
 * Base MonoBehaviour for game controllers: Awake resets the teaching step, Start clears old ads
 * through one ad viewer, and the rest are virtual hooks for subclasses, with quit and
 * cancel-revival flags that stay set once set here.
 */
using UnityEngine;
using System;

[System.Serializable] public class GameControlBase:MonoBehaviour {
	protected bool isPause;
	[HideInInspector] public int teachingStep = 19;
	protected bool _isQuit;
	protected bool _isCancelRevival;

	public virtual void Awake() {
		// Reapplied here so a serialized value loaded before Awake can't replace 19.
		teachingStep = 19;
	}
	public virtual void Start(){
		// Flags are checked in the order AdMob, Adwo, Umeng, and only the first true one clears
		// its old ads.
		if(ConstInstance.useAdMob){
			AdMobViewer viewer=new AdMobViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
			viewer.destroyOldAds(true);
		}
		else if(ConstInstance.useAdwo){
			AdwoViewer viewer=new AdwoViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
			viewer.destroyOldAds(true);
		}
		else if(ConstInstance.useUmeng){
			UmengViewer viewer=new UmengViewer((int)ConstInstance.operatorChannel,(int)ConstInstance.buildLocal,false);
			viewer.destroyOldAds(true);
		}
	}
	public virtual void updateShot(){}
	public virtual void updateHit(bool isHit){}
	public virtual void hitItem(DropItem _itemType,GameObject gameObject,int money){}
	public virtual void hitItem(DropItem _itemType,GameObject gameObject){}
	public virtual void showPauseMenu(bool isShowMenu){}
	public virtual void setPause(bool pause){}
	public virtual void setQuit(){ _isQuit=true;}
	public virtual bool isQuit(){ return _isQuit; }
	public virtual void setCancelRevival(){ _isCancelRevival=true;}
	public virtual bool isCancelRevival(){ return _isCancelRevival; }
	public virtual void OnApplicationPause(bool pause) { 
		// If the game is already paused, no menu is shown, and resuming does nothing.
		if(isPause) return;
		if(pause)   showPauseMenu(true);
	}

	public virtual void Main () {
	} 
}
