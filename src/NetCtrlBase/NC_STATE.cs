namespace NetCtrlBase
{
	/// <summary>
	/// NetCtrlLS.m_State after its steps; the numbers are the LOGIN_LS_STATE steps that NetCtrlCS and NetCtrlGS also set
	/// (as LOGIN_*_STATE and NetCtrlDEFINE), and NetCtrlAll reads them as NetCtrlDEFINE.S_STATE_FAIL and S_STATE_SUCC.
	/// </summary>
	public enum NC_STATE : uint
	{
		NC_STATE_PERMISIION = 2,		// check-user request sent
		NC_STATE_NET_ERROR = 3,			// refused
		NC_STATE_RELOGIN = 5,			// a character server chosen (RLS_Use = 1)
	}
}
