/*
 * Base for dialogs showing a title, a text, a set of GUIText labels and up to three GUITexture
 * buttons. Init stores the fonts and then calls the virtual calcLabelPosition, where subclasses
 * build labelObject. setLabelData then feeds the data through the virtual generateInfoData, which
 * returns a text and a colour index per label. setButton creates, retextures or destroys buttons,
 * and onButtonClicked_check records the first clicked one in ButtonClickedIndex until
 * resetButtonClickedIndex clears it.
 */
using UnityEngine;
using Paladin.Util;

namespace Paladin.GUI
{
    public class DialogBase
    {
        public string _title;
		public string _text;
		
		public const int DIALOG_BUTTON_CONFIRM = 0;
		public const int DIALOG_BUTTON_ACCEPT = 1;
		public const int DIALOG_BUTTON_CANCEL = 2;
		public const int DIALOG_BUTTON_REPLY = 3;
		public const int DIALOG_BUTTON_DELETE = 4;
		public const int DIALOG_BUTTON_SEND = 5;
		
		public string[] labelData;
		public string[][] labelDescription;
		public int labelCount;
		public Vector2[] labelpixelOffset;
		public CustomFont[] customFont;
		public GUIText[] labelObject;
		public int _text_color;
		/// <summary>
		/// generateInfoData's colour strings index this array: "0" black, "1" green, "2" red.
		/// </summary>
		public Color[] labelColor = new Color[]{Color.black, Color.green, Color.red};
		
		/// <summary>
		/// Static fields are set before any instance exists, so buttonRect already holds three
		/// rects and this gets three slots, one per DIALOG_BUTTON_LEFT, MIDDLE and RIGHT.
		/// </summary>
		public CustomButton[] labelButtons = new CustomButton[buttonRect.Length];
		/// <summary>
		/// -1 means no button has been clicked since the last reset.
		/// </summary>
		public int ButtonClickedIndex = -1;

		public const int DIALOG_BUTTON_LEFT	= 0;
        public const int DIALOG_BUTTON_MIDDLE = 1;
        public const int DIALOG_BUTTON_RIGHT = 2;
        public static string[] ButtonTextureName = new string[]{"guimbt_01", "guimbt_02", "guimbt_03", "guimbt_04", "guimbt_05", "guimbt_06"};
        /// <summary>
        /// Rects are in design pixels; setButton scales and offsets them through ScreenParameter.
        /// </summary>
        public static Rect[] buttonRect = new Rect[]{new Rect(300.0f, 140.0f, 160.0f, 60.0f), new Rect(400.0f, 140.0f, 160.0f, 60.0f), new Rect(500.0f, 220.0f, 160.0f, 60.0f)};
		
		public void Init(CustomFont[] font, Transform transform) {
            // customFont is set before calcLabelPosition because subclasses read it while creating
            // their labels.
            customFont = font;
            calcLabelPosition(transform);
        }

        public void setTitle(string title)
        {
            if (Debug.isDebugBuild)
                Debug.Log("DialogBase.setTitle = " + title);

            _title = title;
        }

        public string getTitle()
        {
            return _title;
        }

        public void setText(string text)
        {
            if (Debug.isDebugBuild)
                Debug.Log("DialogBase.setText = " + text);

            _text = text;
        }

        public string getText()
        {
            return _text;
        }

        public void setFont(CustomFont[] font)
        {
            customFont = font;
        }

        public void setTextColor(int color_index)
        {
            if (Debug.isDebugBuild)
                Debug.Log("DialogBase.setTextColor = " + color_index);

            _text_color = color_index;
        }

        protected virtual void calcLabelPosition(Transform transform)
        {

        }

        public void setLabelData(string[] data)
        {
            // The data count must equal labelCount; otherwise no label changes and the call only
            // logs in debug builds.
            if (data.Length == 0 || data.Length != labelCount)
            {
                if(Debug.isDebugBuild)
                    Debug.Log("data is illegle, data.Length=" + data.Length);
                return;
            }

            if (Debug.isDebugBuild)
                Debug.Log("setLabelData data=" + data.Length);

            string[][] generateData = generateInfoData(data);

            for (int i = 0; i < labelObject.Length; i++)
            {
                labelObject[i].text = generateData[i][0];
                // The second entry of each generated pair is parsed as an index into labelColor.
                labelObject[i].material.color = labelColor[int.Parse(generateData[i][1])];
            }
        }

        /// <summary>
        /// textureIndex -1 destroys the button's object and empties its slot; any other value
        /// creates the object on first use and sets texture ButtonTextureName[textureIndex].
        /// </summary>
        public void setButton(int buttonIndex, int textureIndex, Transform transform)
        {
            if (textureIndex == -1)
            {
                if(labelButtons[buttonIndex] != null)
                    Object.Destroy(labelButtons[buttonIndex].guiTexture.gameObject);

                labelButtons[buttonIndex] = null;
            }
            else
            {
                if (labelButtons[buttonIndex] == null)
                {
                    GameObject gameObject = new GameObject("GO_InfoButton" + buttonIndex);
                    gameObject.transform.parent = transform;
                    gameObject.AddComponent("GUITexture");
                    // Zero scale leaves size and place to pixelInset alone; local z 52 sets the
                    // button's drawing order among the other GUI elements.
                    gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 52.0f);
                    gameObject.transform.localScale = Vector3.zero;
                    // Example: with offset 0 and scale 1, button 0 covers 300,140 to 460,200 in
                    // screen pixels.
                    gameObject.guiTexture.pixelInset = new Rect(ScreenParameter.getCurrentOffsetX() + buttonRect[buttonIndex].x * ScreenParameter.getCurrentScaleX(), ScreenParameter.getCurrentOffsetY() + buttonRect[buttonIndex].y * ScreenParameter.getCurrentScaleY(), buttonRect[buttonIndex].width * ScreenParameter.getCurrentScaleX(), buttonRect[buttonIndex].height * ScreenParameter.getCurrentScaleY());
                    labelButtons[buttonIndex] = new CustomButton(gameObject.guiTexture);
                }

                // The texture is loaded from Resources/GUI only when missing or differently named,
                // so repeated calls with the same index skip the load.
                if (labelButtons[buttonIndex].guiTexture.texture == null || labelButtons[buttonIndex].guiTexture.texture.name != ButtonTextureName[textureIndex])
                    labelButtons[buttonIndex].guiTexture.texture = (Texture2D)Resources.Load("GUI/" + ButtonTextureName[textureIndex], typeof(Texture2D));
            }
        }

        public void onButtonClicked_check()
        {
            for (int i = 0; i < labelButtons.Length; i++)
            {
                // && runs the click check only for a focused button; the loop stops at the first
                // button passing both, so lower indices win.
                if (Utility.onButtonFocused_check(labelButtons[i], ConstParameter.COLOR_NORMAL, ConstParameter.COLOR_FOCUSED)
                    && Utility.onButtonClicked_check(labelButtons[i], ConstParameter.COLOR_FOCUSED, ConstParameter.COLOR_CLICKED))
                {
                    if (Debug.isDebugBuild)
                        Debug.Log(this + " onButtonClicked_check = " + labelButtons[i]);

                    ButtonClickedIndex = i;
                    break;
                }
            }
        }

        public int getButtonClickedIndex()
        {
            return ButtonClickedIndex;
        }

        public void resetButtonClickedIndex()
        {
            ButtonClickedIndex = -1;
        }

        protected virtual string[][] generateInfoData(string[] data)
        {
            return null;
        }
    }
}
