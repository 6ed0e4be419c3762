/*
 * Fills the skill info panel with eight labels: the skill's name, description, a requirement
 * heading, a level and two costs. The constructor gives reference positions, and calcLabelPosition
 * turns them into screen pixels and creates a GUIText for each. generateInfoData maps the skill's
 * data fields to label texts and colours, and marks red any requirement the player doesn't meet.
 */
using System;
using UnityEngine;
using Paladin.Util;
using Paladin.Game;

namespace Paladin.GUI
{
    public class SkillInfo : LabelInfoBase
    {
        public SkillInfo()
        {
            labelCount = INFO_SKILL_FIELD;
            labelpixelOffset = new Vector2 []{
                new Vector2 (520, 540),
                new Vector2 (550, 500),
                new Vector2 (550, 470),
                new Vector2 (550, 440),
    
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
                GameObject gameObject = new GameObject ("GO_Skill" + i);
                gameObject.transform.parent = transform;
                gameObject.AddComponent ("GUIText");
                gameObject.transform.localScale = Vector3.zero;
                gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 2);
                // The offsets are overwritten in place with screen pixels, so a second call on the
                // same instance would scale them again.
                labelpixelOffset [i].x = ScreenParameter.getCurrentOffsetX () + labelpixelOffset [i].x * ScreenParameter.getCurrentScaleX ();
                labelpixelOffset [i].y = ScreenParameter.getCurrentOffsetY () + labelpixelOffset [i].y * ScreenParameter.getCurrentScaleY ();
                gameObject.guiText.pixelOffset = labelpixelOffset [i];
                // The font and its material both come from the customFont entry at the current
                // font-size column.
                gameObject.guiText.font = (Font)Resources.Load (customFont [ScreenParameter.getCustomFontSize ()]._font_name);
                gameObject.guiText.material = (Material)Resources.Load (customFont [ScreenParameter.getCustomFontSize ()]._font_material);
                labelObject [i] = gameObject.guiText;
            }
        }
        protected override String[][] generateInfoData(String[] data)
        {
            String[][] labelInfos=new String[labelCount][];
            for (int i=0;i<labelCount;i++) labelInfos[i]=new String[2];
            // Row 0 joins fields 1 and 2 in red; field 0 is not shown.
            labelInfos[INFO_SKILL_FIELD-8][0]=data[1] + " " + data[2];
            labelInfos[INFO_SKILL_FIELD-8][1]="2";
            // This writes into the caller's array: each # in the description becomes field 4, so
            // "Deals # damage" with "30" gives "Deals 30 damage".
            data[3]=data[3].Replace("#",data[4]);
            labelInfos[INFO_SKILL_FIELD-7][0]=data[3];
            labelInfos[INFO_SKILL_FIELD-7][1]="1";
            // Rows 2 and 3 stay blank.
            labelInfos[INFO_SKILL_FIELD-6][0]=string.Empty;
            labelInfos[INFO_SKILL_FIELD-6][1]="1";
            labelInfos[INFO_SKILL_FIELD-5][0]=string.Empty;
            labelInfos[INFO_SKILL_FIELD-5][1]="1";
            labelInfos[INFO_SKILL_FIELD-4][0]=data[1]==string.Empty?string.Empty:"Requires";
            labelInfos[INFO_SKILL_FIELD-4][1]="0";
            labelInfos[INFO_SKILL_FIELD-3][0]=data[5]==string.Empty?string.Empty:"Lv"+data[5];
            // The required level is red when it is above playerinfo._itemPlayer._data[4] and green
            // otherwise; for example, "12" against "10" gives "2". An empty field leaves both text
            // and colour empty, and a non-numeric field makes int.Parse throw.
            labelInfos[INFO_SKILL_FIELD-3][1]=data[5]==string.Empty?string.Empty:(int.Parse(data[5])>int.Parse(playerinfo._itemPlayer._data[4])?"2":"1");
            labelInfos[INFO_SKILL_FIELD-2][0]=data[6];
            // Both cost rows turn red when their value is above playerinfo._goods.
            labelInfos[INFO_SKILL_FIELD-2][1]=data[6]==string.Empty?string.Empty:(int.Parse(data[6])>playerinfo._goods?"2":"1");
            labelInfos[INFO_SKILL_FIELD-1][0]=data[7];
            labelInfos[INFO_SKILL_FIELD-1][1]=data[7]==string.Empty?string.Empty:(int.Parse(data[7])>playerinfo._goods?"2":"1");
            return labelInfos;
        }
    }
}
