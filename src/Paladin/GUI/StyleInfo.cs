/*
 * Builds the text labels of an item's style card and fills them from one item data row. The
 * constructor sets the label count and the design-pixel offset of each label. calcLabelPosition
 * creates one GUIText per label under the given transform and scales its offset to the screen.
 * generateInfoData turns the row into a text and style code pair per label, checking level and
 * prices against the player's level and goods.
 */
using System;
using UnityEngine;
using Paladin.Util;
using Paladin.Game;

namespace Paladin.GUI
{
    public class StyleInfo: LabelInfoBase
    {
        public StyleInfo()
        {
            labelCount = INFO_STYLE_FIELD;
            labelpixelOffset = new Vector2 []{
                new Vector2 (520, 540),
                new Vector2 (550, 490),
                new Vector2 (730, 490),
                new Vector2 (550, 455),
                new Vector2 (730, 455),
    
                new Vector2 (520, 400),
    
				new Vector2 (550, 350), 
				new Vector2 (660, 350),
				new Vector2 (780, 350)
            };
        }
        protected override void calcLabelPosition(Transform transform)
        {
            ScreenParameter.updateScale (ScreenParameter.SCALE_HEIGHT);
            for (int i=0; i<labelObject.Length; i++)
            {
                GameObject gameObject = new GameObject ("GO_StyleInfo" + i);
                gameObject.transform.parent = transform;
                gameObject.AddComponent ("GUIText");
                gameObject.transform.localScale = Vector3.zero;
                gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 2);
                // The design offset in labelpixelOffset is overwritten in place by its screen
                // position: the current screen offset plus the design value times the current
                // scale.
                labelpixelOffset [i].x = ScreenParameter.getCurrentOffsetX () + labelpixelOffset [i].x * ScreenParameter.getCurrentScaleX ();
                labelpixelOffset [i].y = ScreenParameter.getCurrentOffsetY () + labelpixelOffset [i].y * ScreenParameter.getCurrentScaleY ();
                gameObject.guiText.pixelOffset = labelpixelOffset [i];
                // The font and its material come from the same customFont entry, chosen by the
                // current custom font size.
                gameObject.guiText.font = (Font)Resources.Load (customFont [ScreenParameter.getCustomFontSize ()]._font_name);
                gameObject.guiText.material = (Material)Resources.Load (customFont [ScreenParameter.getCustomFontSize ()]._font_material);
                labelObject [i] = gameObject.guiText;
            }
        }
        /// <summary>
        /// Each label row holds its text in [0] and its style code in [1]. The four rows after the
        /// name take data[3] to data[6].
        /// </summary>
        protected override String[][] generateInfoData(String[] data)
        {
            String[][] labelInfos=new String[labelCount][];
            for (int i=0;i<labelCount;i++) labelInfos[i]=new String[2];
            labelInfos[INFO_STYLE_FIELD-10][0]=data[1] + " " + data[2];
            labelInfos[INFO_STYLE_FIELD-10][1]="2";
            for(int i=1;i<5;i++)
            {
                labelInfos[INFO_STYLE_FIELD-10+i][0]=data[i+2];
                labelInfos[INFO_STYLE_FIELD-10+i][1]="1";
            }
            // The "Requires" heading shows only when data[1] is not empty.
            labelInfos[INFO_STYLE_FIELD-5][0]=data[1]==string.Empty?string.Empty:"Requires";
            labelInfos[INFO_STYLE_FIELD-5][1]="0";
            labelInfos[INFO_STYLE_FIELD-4][0]=data[7]==string.Empty?string.Empty:"Lv"+data[7];
            // Code "2" marks a level above the player's, else "1". For example, data[7]="5"
            // against a player level of "3" gives "Lv5" with code "2". An empty data[7] leaves
            // both text and code empty.
            labelInfos[INFO_STYLE_FIELD-4][1]=data[7]==string.Empty?string.Empty:(int.Parse(data[7])>int.Parse(playerinfo._itemPlayer._data[4])?"2":"1");
            labelInfos[INFO_STYLE_FIELD-3][0]=data[8];
            // The two prices compare against the player's goods in the same way, with an empty
            // price giving an empty code.
            labelInfos[INFO_STYLE_FIELD-3][1]=data[8]==string.Empty?string.Empty:(int.Parse(data[8])>playerinfo._goods?"2":"1");
            labelInfos[INFO_STYLE_FIELD-2][0]=data[9];
            labelInfos[INFO_STYLE_FIELD-2][1]=data[9]==string.Empty?string.Empty:(int.Parse(data[9])>playerinfo._goods?"2":"1");
            return labelInfos;
        }
    }
}
