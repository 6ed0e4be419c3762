/*
 * In survey builds, shows the overlay background and text and fills the text from
 * ConstInstance.forSurveyText; either part may be unassigned.
 */
using System;
using UnityEngine;

[Serializable]
public class SurveyInfo : MonoBehaviour
{
	public GUITexture surveyInfo_BG;
	public GUIText surveyInfo_Text;

	public virtual void Start()
	{
		if (ConstInstance.isForSurvey)
		{
			if (this.surveyInfo_BG != null)
			{
				this.surveyInfo_BG.enabled = true;
			}
			if (this.surveyInfo_Text != null)
			{
				this.surveyInfo_Text.enabled = true;
				this.surveyInfo_Text.text = ConstInstance.forSurveyText;
			}
		}
	}
}
