/*
 * Shows frame rate, system memory and graphics memory in three GUIText fields, refreshed once per
 * updateInterval. Start colours the enabled fields and blanks the disabled ones. Update averages
 * the per-frame rates over each interval before it writes the text.
 */
using UnityEngine;

public class TestHUD : MonoBehaviour {
	public GUIText Text_FPS;
	public GUIText Text_SYSTEM_MEMORY;
	public GUIText Text_GRAPHIC_MEMORY;
	public Color textColor = Color.red;
	public float updateInterval = 0.5f;
	public bool showFPS = true;
	public bool showSYSTEM_MEMORY = false;
	public bool showGRAPHIC_MEMORY = false;
	
	private float accum   = 0;
	private int   frames  = 0;
	private float timeleft = 0;
		
	
	void Awake() {		
		useGUILayout = false;
	}
	
	// Use this for initialization
	void Start () {
		if(showFPS)
		{
			Text_FPS.material.color = textColor;
		}
		else
		{
			Text_FPS.text = string.Empty;
		}
		
		if(showSYSTEM_MEMORY)
		{
			Text_SYSTEM_MEMORY.material.color = textColor;
		}
		else
		{
			Text_SYSTEM_MEMORY.text = string.Empty;
		}
		
		if(showGRAPHIC_MEMORY)
		{
			Text_GRAPHIC_MEMORY.material.color = textColor;
		}
		else
		{
			Text_GRAPHIC_MEMORY.text = string.Empty;
		}
		
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// Adds this frame's rate scaled by timeScale; at a timeScale of 1, a 0.02-second frame
		// adds 50.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {
			// display two fractional digits (f2 format)
			if(showFPS)
			{
				// Mean of the per-frame rates: three frames at 50, 50 and 20 give 40 FPS, which
				// shows green; below 30 shows yellow and below 10 shows red.
				float fps = accum/frames;
				string format = string.Format("{0:F2} FPS",fps);
				Text_FPS.text = format;

				if(fps < 10)
				{
					Text_FPS.material.color = Color.red;
				}
				else if(fps < 30)
				{
					Text_FPS.material.color = Color.yellow;
				}
				else
				{
					Text_FPS.material.color = Color.green;
				}
			}
			
			// The interval and both sums are reset together, so each reading covers only the
			// frames of its own interval.
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
			
			if(showSYSTEM_MEMORY)
			{
				// SystemInfo reports these sizes in megabytes, hence the "M" suffix.
				Text_SYSTEM_MEMORY.text = "SM:" + SystemInfo.systemMemorySize+"M";
			}
			
			if(showGRAPHIC_MEMORY)
			{
				Text_GRAPHIC_MEMORY.text = "GM:" + SystemInfo.graphicsMemorySize+"M";
			}
		}
	}
}
