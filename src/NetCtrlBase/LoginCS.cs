/*
 * Wire definitions for the CS login link: connection states, message ids 384–388, and Pack=1
 * request (_S) and reply (_R) structs for the messages. Field order is byte order on the wire,
 * since no padding is added.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using P31RestKit;
using NetCtrlBase;

namespace NetCtrlBase
{
	enum LOGIN_CS_STATE 
	{                                
		LOGIN_CS_INIT				= 0,                                      
		LOGIN_CS_CONNECTED	            = 1,                                  
		LOGIN_CS_CHK_CARDNAME	        = 2,
		LOGIN_CS_DISCONNECT				= 3,
		LOGIN_CS_DISCONNECTED			= 4,
		LOGIN_CS_IDLE					= 5,
		LOGIN_CS_ERR					= 6,
		LOGIN_CS_CHARACTER				= 7,
		/// <summary>
		/// Implicitly 8, the count of states.
		/// </summary>
		LOGIN_CS_STATE_MAX,
	}	
	
	enum CS_LB_MESSAGE
	{
		/// <summary>
		/// Same number as LS_LB_CHK_USER in LoginLS; the two belong to different enum types.
		/// </summary>
		CS_LB_CHK_USER				= 384,
		CS_LB_GET_CHARACTER			= 385,
		CS_LB_SET_CHARACTER			= 386,
		CS_LB_POST_SYS_MSG			= 387,
		CS_LB_QUERY_GS				= 388,
	}
	/// <summary>
	/// CS_LB_CHK_USER
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_CHK_USER_S
	{
		public Int32 LoginKey;
		public UInt32 PLUniID;
		/// <summary>
		/// 32+4 Unicode chars is 72 bytes, so the struct is 4+4+72 = 80 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32+4)]
		public string Account;				/// const32 := USER_CARD_NAME_SIZE
	};
	
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_CHK_USER_R
	{
		public int State;				/// 1.logined				2.pwd-err		3.not-exits
		public UInt32	PLUniID;	
		public int nPoints;
		/// <summary>
		/// The whole reply is 4+4+4+72+72+136 = 292 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32+4)]
		public string Account;			/// const32 := USER_CARD_NAME_SIZE
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32+4)]
		public string NickName;			/// const32 := USER_CARD_NAME_SIZE
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=64+4)]
		public string GUIDString;
	};

	/// <summary>
	/// CS_LB_GET_CHARACTER
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_GET_CHARACTER_R
	{
		/// <summary>
		/// Same six-int, 24-byte layout as CS_LB_SET_CHARACTER_R.
		/// </summary>
		public int	State;				/// 1.logined				2.pwd-err		3.not-exits
		public int	CareerIdx;
		public Int32	HeadIdx;
		public Int32	BodyIdx;
		public Int32	WeaponIdx;
		public Int32	ShieldIdx;
	};
	/// <summary>
	/// CS_LB_SET_CHARACTER
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_SET_CHARACTER_S
	{
		/// <summary>
		/// Matches the reply layout without State: five ints, 20 bytes.
		/// </summary>
		public int		CareerIdx;
		public Int32	HeadIdx;
		public Int32	BodyIdx;
		public Int32	WeaponIdx;
		public Int32	ShieldIdx;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_SET_CHARACTER_R
	{
		public int	State;				/// 1.logined				2.pwd-err		3.not-exits
		public int	CareerIdx;
		public Int32	HeadIdx;
		public Int32	BodyIdx;
		public Int32	WeaponIdx;
		public Int32	ShieldIdx;
	};
	/// <summary>
	/// CS_LB_POST_SYS_MSG
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_POST_SYS_MSG_R
	{
		/// <summary>
		/// Two Int16 fields, 4 bytes in all.
		/// </summary>
		public Int16	MsgType;
		public Int16	MsgLen;
	};
	/// <summary>
	/// CS_LB_QUERY_GS
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LB_QUERY_GS_R
	{
		public Int32	State;				/// 1.logined				2.pwd-err		3.not-exits
		/// <summary>
		/// Same Int32 type as the LoginKey sent in CS_LB_CHK_USER_S and GS_LB_CHK_USER_S.
		/// </summary>
		public Int32	LoginKey;
		/// <summary>
		/// 64 bytes of address text; the struct totals 4+4+64+2 = 74 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string	SrvIP;
		public UInt16		SrvPORT;
	};
}
