/*
 * Dialog with seven equipment labels. The constructor fixes their design-pixel positions,
 * calcLabelPosition creates one GUIText per label at the scaled screen position with the current
 * font, and generateInfoData turns the item data into each label's text and colour.
 */
using UnityEngine;
using Paladin.Util;

namespace Paladin.GUI
{
	public class EquipmentInfo : LabelInfoBase
	{
		public EquipmentInfo()
		{
			labelCount = 7;
			// Positions are in design pixels; calcLabelPosition replaces each with its screen
			// position.
			labelpixelOffset = new Vector2[7];
			labelpixelOffset[0] = new Vector2(520.0f, 540.0f);
			labelpixelOffset[1] = new Vector2(550.0f, 490.0f);
			labelpixelOffset[2] = new Vector2(730.0f, 490.0f);
			labelpixelOffset[3] = new Vector2(550.0f, 455.0f);
			labelpixelOffset[4] = new Vector2(730.0f, 455.0f);
			labelpixelOffset[5] = new Vector2(520.0f, 400.0f);
			labelpixelOffset[6] = new Vector2(550.0f, 350.0f);
		}
		
		protected override void calcLabelPosition(Transform transform)
		{
            ScreenParameter.updateScale(ScreenParameter.SCALE_HEIGHT);

			// Create and generate the labels of product description..........
			for(int i=0; i<labelObject.Length;i++)
			{
				GameObject pixelTextPrefab = new GameObject("GO_EquipmentInfo"+i);
				pixelTextPrefab.transform.parent = transform;
				pixelTextPrefab.AddComponent("GUIText");
				pixelTextPrefab.transform.localScale = Vector3.zero;
				pixelTextPrefab.transform.localPosition = new Vector3(pixelTextPrefab.transform.localPosition.x, pixelTextPrefab.transform.localPosition.y, 2.0f);

                // Example: with offset 0 and scale 1.5, label 0 moves from 520,540 to 780,810.
                labelpixelOffset[i].x = ScreenParameter.getCurrentOffsetX() + labelpixelOffset[i].x * ScreenParameter.getCurrentScaleX();
                labelpixelOffset[i].y = ScreenParameter.getCurrentOffsetY() + labelpixelOffset[i].y * ScreenParameter.getCurrentScaleY();

				pixelTextPrefab.guiText.pixelOffset = labelpixelOffset[i];
                // getCustomFontSize picks the CustomFont entry, and so the font and material
                // resources, that every label uses.
                pixelTextPrefab.guiText.font = (Font)Resources.Load(customFont[ScreenParameter.getCustomFontSize()]._font_name);
                pixelTextPrefab.guiText.material = (Material)Resources.Load(customFont[ScreenParameter.getCustomFontSize()]._font_material);
				labelObject[i] = pixelTextPrefab.guiText;
			}
		}
		
		protected override string[][] generateInfoData(string[] data)
		{
			string[][] buffer = new string[labelObject.Length][];
			for(int i=0; i<labelObject.Length;i++)
				buffer[i] = new string[2];
			
			// Label 0 shows data[1] in red, labels 1-4 show data[2] to data[5] in green, and label
			// 5 shows "Requires" in black only when data[1] is not empty.
			buffer[0][0] = data[1];
			buffer[0][1] = "2";
			
			for(int i=1;i<5;i++)
			{
				buffer[i][0] = data[i+1];
                buffer[i][1] = "1";
			}
			
			buffer[5][0] = (data[1] == string.Empty) ? string.Empty : "Requires";
			buffer[5][1] = "0";
			
			// Example: data[6] "12" against "10" in playerinfo._itemPlayer._data[4] gives "Lv12"
			// in red; "8" would give green.
			buffer[6][0] = (data[6] == string.Empty) ? string.Empty : "Lv" + data[6];
            buffer[6][1] = (data[6] == string.Empty) ? string.Empty : ((int.Parse(data[6]) > int.Parse(playerinfo._itemPlayer._data[4])) ? "2" : "1");
			
			return buffer;
		}
	}
}
