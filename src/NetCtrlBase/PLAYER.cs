/*
 * Marshalled player record and player state codes, running from login through server connection
 * and game play to paired AS and GM logout states.
 */
using System;
using System.Runtime.InteropServices;

using P31RestKit;

namespace NetCtrlBase
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct PLAYER
	{
		/// <summary>
		/// The record is 4+4+4+72 = 84 bytes under Pack=1.
		/// </summary>
		public UInt32	State;
		public UInt32	PLUniID;
		public UInt32	LoginSrvKey;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32+4)]
		public string	NickName;
	};

	enum PL_STATE
	{
		PL_STATE_LOGIN = 0,
		PL_STATE_LOGIN_FAILED = 1,
		PL_STATE_LOGIN_CHARACTER = 2,
		PL_STATE_LOGIN_CHARACTER_FAILED = 3,
		PL_STATE_CS_CONNECTED = 4,
		PL_STATE_LOGIN_BUILDING = 5,
		PL_STATE_LOGIN_BUILDING_FAILED = 6,
		PL_STATE_GS_CONNECTED = 7,
		PL_STATE_READY_GAME = 8,
		PL_STATE_GET_DB_POINTS = 9,
		PL_STATE_RUN_GAME = 10,
		PL_STATE_QUIT_QUEUE = 11,
		PL_STATE_FORCE_2_LOGOUT_AS = 12,
		PL_STATE_FORCE_2_LOGOUT_GM = 13,
		PL_STATE_READY_LOGOUT_AS = 14,
		PL_STATE_READY_LOGOUT_GM = 15,
		PL_STATE_LOGOUT_AS = 16,
		PL_STATE_LOGOUT_GM = 17,
		/// <summary>
		/// PL_STATE_MAX is 18, the count of the states 0–17.
		/// </summary>
		PL_STATE_MAX = 18,
	}
}
