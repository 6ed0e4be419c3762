using UnityEngine;

/// <summary>
/// Draws a GUITexture or GUIText through OnGUI instead of the engine, so that it can be turned about a
/// pivot. calcRotateData measures an element's GUI rect and pivot; RotateAroundPivot turns the GUI
/// about the pivot and draws the element, and later draws keep that turn.
/// </summary>
[System.Serializable]
public class RotateSingleGUI : MonoBehaviour
{
	public Camera popupCamera;
	
	protected GUIElement guiComponent;
	protected bool isTexture = true;
	protected Rect tempRect;
	protected Vector2 pivotPoint;
	protected float rotateAngle;
	
	/// <summary>Screen rect (origin bottom left) to GUI rect (origin top left).</summary>
	public virtual Rect ScreentoGUI(Rect rect)
	{
		return new Rect(rect.x, Screen.height - rect.y - rect.height, rect.width, rect.height);
	}
	
	public virtual void calcRotateData(float angle, GUIElement gui)
	{
		rotateAngle = angle;
		guiComponent = gui;
		tempRect = ScreentoGUI(gui.GetScreenRect());
		pivotPoint = new Vector2(tempRect.x + tempRect.width / 2, tempRect.y + tempRect.height / 2);
	}
	
	/// <summary>Draws only on the repaint pass of OnGUI.</summary>
	public virtual bool checkDrawCall()
	{
		return Event.current != null && Event.current.type == EventType.Repaint;
	}
	
	public virtual void RotateAroundPivot(float angle)
	{
		rotateAngle = angle;
		GUI.matrix = Matrix4x4.identity;
		GUIUtility.RotateAroundPivot(rotateAngle, pivotPoint);
		drawRotateGUI();
	}
	
	public virtual void drawRotateGUI()
	{
		if(guiComponent == null) return;
		if(isTexture)
		{
			GUITexture guiTexture = guiComponent as GUITexture;
			if(guiTexture.texture == null) return;
			GUI.color = guiTexture.color;
			GUI.DrawTexture(tempRect, guiTexture.texture);
			GUI.color = Color.white;
		}
		else
		{
			GUIText guiText = guiComponent as GUIText;
			GUIStyle style = new GUIStyle();
			style.font = guiText.font;
			style.fontSize = guiText.fontSize;
			style.normal.textColor = guiText.material.color;
			GUI.Label(tempRect, guiText.text, style);
		}
	}
}
