/*
 * At start, refreshes the shared screen scale and multiplies only this object's local X scale by
 * the current X factor.
 */
using UnityEngine;
using Paladin;

public class GuiRatioFixer : MonoBehaviour {
    private void Start() {
        Paladin.Util.ScreenParameter.updateScale(Paladin.Util.ScreenParameter.SCALE_HEIGHT);

        Vector3 scaleValue = this.transform.localScale;
        scaleValue.x = scaleValue.x * Paladin.Util.ScreenParameter.getCurrentScaleX();
        this.transform.localScale = scaleValue;
    }
}
