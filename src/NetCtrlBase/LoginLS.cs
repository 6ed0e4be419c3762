/*
 * Login-server link definitions: connection states, the single check-user message id with its
 * Pack=1 request and reply, and a byte-sized reason kind.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using P31RestKit;

namespace NetCtrlBase
{
	enum LOGIN_LS_STATE 
	{                                
		LOGIN_LS_INIT					= 0,                                      
		LOGIN_LS_CONNECTED	            = 1,                                  
		LOGIN_LS_CHK_CARDNAME	        = 2,
		LOGIN_LS_DISCONNECT				= 3,
		LOGIN_LS_DISCONNECTED			= 4,
		LOGIN_LS_IDLE					= 5,
		LOGIN_LS_ERR					= 6,
		LOGIN_LS_STATE_MAX,
	}	
	enum LS_LB_Message
	{
		LS_LB_CHK_USER				= 384,
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct LS_LB_CHK_USER_S
	{
		/// <summary>
		/// 36 Unicode chars is 72 bytes, the same width as the 32+4 fields elsewhere; the request
		/// totals 72+72+4 = 148 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=36)]
		public string CardName;					/// const32 := USER_CARD_NAME_SIZE
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=36)]
		public string Password;					/// const32 := USER_CARD_NAME_SIZE
		public Int32 PlatForm;
	};
	
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct LS_LB_CHK_USER_R
	{
		public int State;			/// 1.logined				2.pwd-err		3.not-exits
		public int LoginKey;
		public UInt32	PLUniID;
		/// <summary>
		/// 68 equals the 64+4 used for GUIDString in CS_LB_CHK_USER_R; the reply totals 4+4+4+136+1
		/// = 149 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=68)]
		public string GUIDString;
		public byte nCSrvs;
	};

	/// <summary>
	/// Backed by byte, so a value marshals as one byte; REASON_KIND_MAX is implicitly 1.
	/// </summary>
	enum REASON_KIND : byte
	{                                
		REASON_KIND_LOGIN				= 0,                                      
		REASON_KIND_MAX,
	}
}
