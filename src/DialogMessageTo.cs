/*
 * Wraps a DialogMessage in a closable dialog whose close texture acts as a button. Awake builds
 * the message with the shared font and binds the button. Update forwards input to the message and
 * hides the dialog when the button is focused and clicked. show and hide toggle the whole
 * hierarchy, and isClosed tracks which was called last.
 */
using UnityEngine;
using Paladin.GUI;
using Paladin.Util;
using System;

[Serializable]
public class DialogMessageTo : MonoBehaviour {
	public DialogMessage dialogMessage;
	public GUITexture dialog_close;
	public GUITexture dialog_background;
	public GUIText dialog_to;
	
	private CustomButton backButton;	
	private bool isClosed = false;
	
	// Use this for initialization
	void Awake () {
		dialogMessage = new DialogMessage();
		dialogMessage.Init(ConstInstance.customFont,transform);
		
		backButton = new CustomButton(dialog_close);
		
		dialog_to.text = string.Empty;
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		dialogMessage.onButtonClicked_check();
		
		// Because of the &&, the click check runs only while the button reports focus.
		if(Utility.onButtonFocused_check(backButton,ConstParameter.COLOR_NORMAL,ConstParameter.COLOR_FOCUSED) 
			&& Utility.onButtonClicked_check(backButton,ConstParameter.COLOR_FOCUSED,ConstParameter.COLOR_CLICKED)){
				hide();
		}
	}
	
	public bool isClose(){
		return isClosed;
	}
	
	public void hide(){
		this.gameObject.SetActiveRecursively(false);
		
		isClosed = true;
	}
	
	public void show(){		
		this.gameObject.SetActiveRecursively(true);
		
		isClosed = false;
	}
	
	/// <summary>
	/// The argument must be a string or null, or the cast throws.
	/// </summary>
	public void setTo(object text){
		dialogMessage.setTo((string) text);
		dialog_to.text = (string) text;
	}
	
	public void setMessage(object text){
		dialogMessage.setText((string)text);
	}
	
	public Rect getMessageRect(){
		return dialog_background.pixelInset;
	}
}
