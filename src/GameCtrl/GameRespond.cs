/*
 * Shared game-scene constants: message ids, result codes, scene state bits, and a fixed 16-byte
 * response message layout.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using P31RestKit;
using GameCtrl;

namespace GameCtrl
{
	public enum SLMSG_MSG
	{
		SLMSG_GROUP_SETTED =  2100,
		SLMSG_TALK_TEXT =	2101,
		SLMSG_TALK_SOUND =	2102,

		SLMSG_RUN_LOGIC =	3103,		// run logic
		SLMSG_POINT_REFRESH =3104,		// point refresh
		SLMSG_ABSOLUTE_POINTS =3105,
		SLMSG_WARE_REFRESH	 =3106,		// warehouse refresh
		SLMSG_ABSOLUTE_WARES =3107,
		SLMSG_LOTTERY_REFRESH = 3108,	// lottery refresh
		SLMSG_ABSOLUTE_LOTTERYS = 3109,
		SLMSG_SET_GRP_LOOPS 	= 3110,
		SLMSG_GAME_SCORE 		= 3111,
		SLMSG_USER_JOIN_GAME     = 3112,
		SLMSG_ONLINE_CHECK       = 3113,
		SLMSG_USER_LEAVE     = 3114,
		SLMSG_FORCE_KICK_USER	 = 3115,
		SLMSG_AI_MSG	 =	3158,
	}

	/// <summary>
	/// Four 4-byte fields with Pack=4 give a 16-byte layout with no padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4, CharSet=CharSet.Unicode)]
	[System.Serializable]
	public struct JResponseMsg
	{
		public int msg_id_;
		public int arg1_;
		public int arg2_;
		public uint time_;
	}

	public enum JResult
	{
		RESULT_OK = 1,
		RESULT_CANCEL = 0,
	
		/// <summary>
		/// YES and NO reuse the values of OK and CANCEL, so RESULT_YES == RESULT_OK compares true.
		/// </summary>
		RESULT_YES = 1,
		RESULT_NO = 0,
	
		RESULT_NONE = 2,
	}

	public enum SCENE_STATE : uint
	{
		/// <summary>
		/// Each value is its own bit, so states can be OR-ed into one uint; e.g.
		/// TIMER_RUNNING|RESPONSE_SYNC_SUCC = 1|8 = 9.
		/// </summary>
		SCENE_TIMER_RUNNING = (uint)1,
		SCENE_COPY_USERS_INFO = (uint)2,
		SCENE_INIT = (uint)4,
		SCENE_RESPONSE_SYNC_SUCC = (uint)8,
	
		SCENE_RUN = (uint)16,
	}
}
