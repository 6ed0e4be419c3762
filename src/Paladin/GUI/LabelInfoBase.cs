/*
 * Shows a panel of coloured GUIText labels with up to three GUITexture buttons. A subclass
 * constructor sets labelCount and labelpixelOffset. Init then sizes labelObject, lets the
 * subclass's calcLabelPosition create the labels, and fills them through setLabelData, which takes
 * one text and one colour code per label from the subclass's generateInfoData. setButton fills,
 * retextures or clears a button slot, and onButtonClicked_check records the clicked slot until
 * resetButtonClickedIndex clears it.
 */
using System;
using UnityEngine;
using Paladin.Util;
using Paladin.Game;

namespace Paladin.GUI
{
    public class LabelInfoBase
    {
        /// <summary>
        /// Indexed by the INFO_BUTTON_EQUIP to INFO_BUTTON_UPGRADE codes; setButton loads each name
        /// from Resources under GUI/.
        /// </summary>
        public 	static String[] ButtonTextureName=new String[]{ "guiitbt_1","guiitbt_2","guiitbt_3","guiitbt_4","guiitbt_5" };
        /// <summary>
        /// Button slots in reference pixels (x, y, width, height), indexed by INFO_BUTTON_LEFT,
        /// MIDDLE and RIGHT; the array's length sets the size of labelButtons.
        /// </summary>
        public 	static Rect[] buttonRect=new Rect[]{
                    new Rect(530,220,160,60),
                    new Rect(620,220,160,60),
                    new Rect(710,220,160,60)
                };
        /// <summary>
        /// Label counts per panel kind; a subclass sets labelCount to one of them, and setLabelData
        /// accepts only data arrays of that length.
        /// </summary>
        public 	const int INFO_EQUIPMENT_FIELD = 7;
        public 	const int INFO_SKILL_FIELD = 8;
        public 	const int INFO_STYLE_FIELD = 10;
        public 	const int INFO_BUTTON_EQUIP=0;
        public 	const int INFO_BUTTON_UNEQUIP=1;
        public 	const int INFO_BUTTON_DROP=2;
        public 	const int INFO_BUTTON_BUY=3;
        public 	const int INFO_BUTTON_UPGRADE=4;
        public 	const int INFO_BUTTON_LEFT=0;
        public 	const int INFO_BUTTON_MIDDLE=1;
        public 	const int INFO_BUTTON_RIGHT=2;
    	public 	String[] labelData;
        public 	String[][] labelDescription;
        public 	int labelCount;
        public 	Vector2[] labelpixelOffset;
        public 	CustomFont[] customFont;
        public 	Character playerinfo;
        /// <summary>
        /// Indexed by the colour code in each generated row: "0" black, "1" green, "2" red.
        /// </summary>
        public 	Color[] labelColor = new Color[]{ Color.black, Color.green, Color.red };
        public 	GUIText[] labelObject;
        public 	CustomButton[] labelButtons = new CustomButton[buttonRect.Length];
        /// <summary>
        /// -1 means no click; a recorded click stays until resetButtonClickedIndex.
        /// </summary>
        public 	int ButtonClickedIndex = -1;
        public void Init(CustomFont[] font,Character player,String[] data,Transform transform)
        {
            customFont = font;
            playerinfo = player;
            // The subclass constructor must already have set labelpixelOffset, because its length
            // fixes how many labels calcLabelPosition creates.
            labelObject=new GUIText[labelpixelOffset.Length];
            calcLabelPosition(transform);
            setLabelData(data);
        }
        protected virtual void calcLabelPosition(Transform transform)
        {
        }
        public void setLabelData(String[] data)
        {
            // On a wrong length every label keeps its current text and colour.
            if (data.Length==0 || data.Length!=labelCount)
            {
                if (Debug.isDebugBuild) Debug.Log("data is illegle, data.Length="+data.Length);
                return;
            }
            if (Debug.isDebugBuild) Debug.Log("setLabelData data="+data.Length);
            // Each row holds the label text and a colour code; the base generateInfoData returns
            // null, so a subclass must override it.
            String[][] labelInfos=generateInfoData(data);
            for (int i=0;i<labelObject.Length;i++)
            {
                labelObject[i].text=labelInfos[i][0] ;
                // an empty colour code goes with an empty text (an empty column of the row)
                if (labelInfos[i][1]!=string.Empty) labelObject[i].material.color=labelColor[int.Parse(labelInfos[i][1])];
            }
        }
        public void setButton(int buttonIndex,int textureIndex,Transform transform)
        {
            // A texture index of -1 destroys the slot's button GameObject and empties the slot,
            // which a later call can fill again.
            if (textureIndex == -1)
            {
                if (labelButtons[buttonIndex] != null)
                {
                    UnityEngine.Object.Destroy(labelButtons[buttonIndex].guiTexture.gameObject);
                }
                labelButtons[buttonIndex] = null;
                return;
            }
            if (labelButtons[buttonIndex] == null)
            {
                GameObject gameObject = new GameObject("GO_InfoButton" + buttonIndex);
                gameObject.transform.parent = transform;
                gameObject.AddComponent("GUITexture");
                gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,2);
                // With zero scale the GUITexture is placed by pixelInset alone, so the reference
                // rect is scaled and offset to the screen; for example, slot 0 (530,220,160,60) at
                // scale 1.5 with offset 0 becomes (795,330,240,90).
                gameObject.transform.localScale = Vector3.zero;
                gameObject.guiTexture.pixelInset = new Rect (ScreenParameter.getCurrentOffsetX() + buttonRect[buttonIndex].x*ScreenParameter.getCurrentScaleX(),
            		                                         ScreenParameter.getCurrentOffsetY() + buttonRect[buttonIndex].y*ScreenParameter.getCurrentScaleY(),
            		                                         buttonRect[buttonIndex].width*ScreenParameter.getCurrentScaleX(),
            		                                         buttonRect[buttonIndex].height*ScreenParameter.getCurrentScaleY());
                labelButtons[buttonIndex] = new CustomButton (gameObject.guiTexture);
            }
            // The texture is loaded only when none is shown or its name differs, so repeated calls
            // with the same index skip Resources.Load.
            if (labelButtons[buttonIndex].guiTexture.texture == null || labelButtons[buttonIndex].guiTexture.texture.name!=ButtonTextureName[textureIndex])
            {
                labelButtons[buttonIndex].guiTexture.texture = (Texture2D)Resources.Load("GUI/"+ButtonTextureName[textureIndex],typeof(Texture2D));
            }
        }
        public void onButtonClicked_check ()
        {
            for (int i = 0; i < labelButtons.Length; i++)
            {
                CustomButton button = labelButtons[i];
                // A button must pass the focus check (normal to focused colour) before the click
                // check (focused to clicked) runs; the first clicked slot wins and the loop stops.
                if (Utility.onButtonFocused_check (button, ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED))
                {
                    if (Utility.onButtonClicked_check (button, ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log (this + " onButtonClicked_check = " + button);				
                        }
                        this.ButtonClickedIndex = i;
                        break;
                    }
                }
            }
        }
        public int getButtonClickedIndex ()
        {
            return this.ButtonClickedIndex;
        }
        public void resetButtonClickedIndex ()
        {
            this.ButtonClickedIndex = -1;
        }
        protected virtual String[][] generateInfoData(String[] data)
        {
            return null;
        }
    }
}
