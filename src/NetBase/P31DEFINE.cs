/*
 * Low-level network definitions: an 8-byte packet header, command type codes, system command ids,
 * login error codes and the two marshalled login structs.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using P31RestKit;

namespace NetBase
{
	/// <summary>
	/// Explicit offsets place four ushorts back to back, so the header is exactly 8 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	[System.Serializable]
	public struct UI64Header
	{
		[FieldOffset(0)]
		public ushort m_CommandTypeAndID;
		[FieldOffset(2)]
		public ushort m_CommandSize;
		[FieldOffset(4)]
		public ushort m_Sequence;
		[FieldOffset(6)]
		public ushort m_CRC;
	};

	public enum COMMAND_TYPE : uint
	{
		CT_INVALID = 0,
    	CT_SYS = 1,
    	CT_APP = 2,
    	/// <summary>
    	/// CT_MAX equals the number of types, so it can serve as a bound.
    	/// </summary>
    	CT_MAX = 3,
	};
}

namespace NetCtrlBase
{
	// System Command IDs
	enum SystemCommandID
	{
		S2C_SCID_KEEPALIVE 					= 0,
		C2S_SCID_KEEPALIVE_ACK 				= 1,
		C2S_SCID_LOGIN 						= 2,
		S2C_SCID_LOGIN_PERMISSION 			= 3,
		C2S_SCID_LOGOUT 					= 4,
		S2C_SCID_LOGOUT						= 5,
		C2S_SCID_TRANSFER_REQUEST			= 6,
		M2S_SCID_TRANSFER_REQUEST			= 7,
		S2M_SCID_TRANSFER_REQUEST_PERMISSION = 8,
		S2C_SCID_TRANSFER_REQUEST_PERMISSION = 9,
		C2S_SCID_TRANSFER 					= 10,
		S2M_SCID_TRANSFER_FINISH 			= 11,
		C2S_SCID_TRANSFER_PERMISSION 		= 12,
		/// <summary>
		/// Takes the next value, 13, one past the last id.
		/// </summary>
		SCID_END,
	};

	enum SysCommandLoginErrorCode
	{
		LOGIN_INIT = 0,
		LOGIN_OK = 1,
		LOGIN_ALREADY = 2,
		LOGIN_BILLING_ERROR = 3,
		LOGIN_DENY = 4,
		LOGIN_NO_ACCOUNT = 5,
		
		LOGIN_MAX,
	};

	[StructLayout(LayoutKind.Sequential)]
	[System.Serializable]
	public struct SysCommandLoginPermissionStruct
	{
		public UInt32		m_iErrorCode;
		public UInt32		m_uiIndex;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct SysCommandLoginStruct
	{
		/// <summary>
		/// ByValTStr with Unicode reserves 32 UTF-16 chars (64 bytes), and one of them holds the
		/// terminator, so at most 31 chars are sent and longer strings are cut.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string	m_szAccount;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string	m_szPassword;
	}
}
