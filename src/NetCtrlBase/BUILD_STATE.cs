namespace NetCtrlBase
{
	/// <summary>
	/// A building's field in BUILD_INFO and GS_LB_QUERY_SINGLE_BUILDING_INFO_R: an int that the game server sends
	/// and the client keeps as a number (BuildingsS); the code names no value.
	/// </summary>
	public enum BUILD_STATE
	{
	}
}
