namespace NetCtrlBase
{
	/// <summary>Command IDs and reply states of the login server's link (NetCtrlLS).</summary>
	public class CsConnect
	{
		public enum SystemMsg
		{
			S2C_NET_CONNECTED = 3,			// the login permission (system command 3) that NetCtrl.LogIn queues on connecting
		}

		public enum LoginMsg
		{
			C2S_LB_CHK_USER_REQ = 384,		// LS_LB_Message.LS_LB_CHK_USER, sent
			LS_LB_CHK_USER = 384,			// and its reply
		}

		public enum NetState
		{
			NET_STATE_OK = 0,					// LoginS: 0 ok, 1 no account, 2 wrong password, 3 suspended, 4 locked, 5 already in, 6 full, 7 maintenance
			NET_DEF_ERROR = 8,					// any other refusal
			NET_STATE_LOGIN_REPLACE_ITEM = 9,
		}
	}
}
