namespace NetCtrlBase
{
	/// <summary>System command IDs as the character server's link (NetCtrlCS) names them.</summary>
	public enum SubSetText
	{
		LOGIN_PERMISSION = 3,			// SystemCommandID.S2C_SCID_LOGIN_PERMISSION
	}
}
