namespace NetCtrlBase
{
	/// <summary>States of the login chain (NetCtrlAll), of each server link (NetCtrl.m_State) and of the player (PLAYER.State).</summary>
	public class NetCtrlDEFINE
	{
		// NetCtrlAll.m_State, numbered as its cases say
		public const uint GNET_STATE_INIT = 0;
		public const uint GNET_STATE_SEND_LS_LOGIN = 1;
		public const uint GNET_STATE_SEND_CS_LOGIN_SUCCQURY = 2;
		public const uint GNET_STATE_READY_GS_LOGIN = 3;
		public const uint GNET_STATE_SEND_CS_LOGIN = 4;
		public const uint GNET_STATE_WAIT_LOGIN = 5;
		public const uint GNET_STATE_CUTCONNECT = 6;
		public const uint GNET_STATE_CLOSE_AP = 7;
		public const uint GNET_STATE_RELEASE = 8;

		// NetCtrl.m_State: the LOGIN_*_STATE steps, which NetCtrl, NetCtrlCS and NetCtrlGS set
		public const uint S_STATE_INIT = 0;				// LOGIN_*_INIT: RunLoop waits
		public const uint S_STATE_CONNECT = 1;			// LOGIN_*_CONNECTED
		public const uint S_STATE_FAIL = 3;				// LOGIN_*_DISCONNECT: refused, or logging out (NetCtrl.LogOut)
		public const uint S_STATE_CUTCONNECT = 4;		// LOGIN_*_DISCONNECTED: RunLoop stops
		public const uint S_STATE_SUCC = 5;				// LOGIN_*_IDLE: the next server's address is known
		public const uint S_STATE_OTHER_LOGIN = 7;		// LOGIN_CS_CHARACTER / LOGIN_GS_BUILDING: logged in on this server

		// PLAYER.State: the PL_STATE steps (PLAYER.cs), which NetCtrlAll also sets by their own names (4, 5, 6)
		public const uint PL_STATE_INIT = 0;				// PL_STATE_LOGIN
		public const uint PL_STATE_CUTCONNECT = 1;			// PL_STATE_LOGIN_FAILED
		public const uint PL_STATE_SUCC = 2;				// PL_STATE_LOGIN_CHARACTER
		public const uint PL_CHANNEL_SELECT_CONNECT = 3;	// PL_STATE_LOGIN_CHARACTER_FAILED
		public const uint PL_GAME_ING_CONNECT = 7;			// PL_STATE_GS_CONNECTED
	}
}
