using UnityEngine;
using Paladin.Util;

/// <summary>
/// Adjust sniper camera.
/// </summary>
public class AdjustSniperCamera : MonoBehaviour {
	/// <summary>
	/// The sniper cross hair.
	/// </summary>
	public GUITexture sniperCrossHair;

	/// <summary>
	/// The sniper camera.
	/// </summary>
	private Camera sniperCamera;

	/// <summary>
	/// The sniper view size.
	/// </summary>
	public Vector2 sniperViewSize = new Vector2(160,160);

	/// <summary>
	/// The sniper aim curser script.
	/// </summary>
	private AdjustGUIOnScreenScript sniperAimCurserScript;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		sniperCamera = GetComponent<Camera>();//摄像头组件
		sniperAimCurserScript = sniperCrossHair.GetComponent<AdjustGUIOnScreenScript>();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		ScreenParameter.updateScale (ScreenParameter.SCALE_HEIGHT);
		#region 设置相机的显示范围
		sniperViewSize = sniperViewSize * ScreenParameter.getCurrentScaleY ();//物理屏幕顶面显示范围设定
		sniperCamera.pixelRect = new Rect ((Screen.width - sniperViewSize.x) / 2, (Screen.height - sniperViewSize.y) / 2, sniperViewSize.x, sniperViewSize.y);
		#endregion
		sniperCrossHair.pixelInset = new Rect (- (sniperAimCurserScript.aligmentPivot.x - sniperViewSize.x / 2), - (sniperAimCurserScript.aligmentPivot.y - sniperViewSize.y / 2), sniperCrossHair.pixelInset.width, sniperCrossHair.pixelInset.height);
	}//end Start

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		#region 防止摄像头显示范围过大时出现摄像头的显示区域超出屏幕边缘的情况
		if(sniperCamera.pixelRect.width < sniperViewSize.x - 0.1 
		   || sniperCamera.pixelRect.height < sniperViewSize.y )
		{
			sniperCamera.pixelRect = new Rect (
				(sniperCamera.pixelRect.x < 0)?
					0:
					(sniperCamera.pixelRect.x > Screen.width - sniperViewSize.x ) ? 
						Screen.width - sniperViewSize.x : 
						sniperCamera.pixelRect.x , 
				(sniperCamera.pixelRect.y < 0)?
					0:
					(sniperCamera.pixelRect.y > Screen.height - sniperViewSize.y ) ? 
						Screen.height - sniperViewSize.y : 
						sniperCamera.pixelRect.y , 
				sniperViewSize.x, sniperViewSize.y);
		}//end if
		#endregion
	}//end Update

	/// <summary>
	/// Sets the scale.
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void setScale(float scale)
	{
		sniperCamera.pixelRect = new Rect (sniperCamera.pixelRect.x - (sniperViewSize.x * scale - sniperCamera.pixelRect.width)/2
		                                   ,sniperCamera.pixelRect.y - (sniperViewSize.y * scale- sniperCamera.pixelRect.height)/2
		                                   , sniperViewSize.x * scale, sniperViewSize.y * scale);
		sniperAimCurserScript.setScale (scale);
		sniperCrossHair.pixelInset = new Rect (- (sniperAimCurserScript.aligmentPivot.x - sniperViewSize.x * scale / 2), 
		                                       - (sniperAimCurserScript.aligmentPivot.y - sniperViewSize.y * scale/ 2), 
		                                       sniperCrossHair.pixelInset.width, sniperCrossHair.pixelInset.height);
	}//end setScale
}
