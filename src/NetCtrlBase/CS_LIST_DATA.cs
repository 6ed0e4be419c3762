/*
 * Marshalled server-list entry with a fullness flag, user count, server address, port and name,
 * packed to 1+2+64+2+64 = 133 bytes.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using P31RestKit;

namespace NetCtrlBase
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct CS_LIST_DATA
	{
		public byte	IsFull;			/// 1=full	0=no
		public ushort	nUsersIn;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string	SrvIP;
		public ushort	SrvPORT;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string	SrvNAME;
	};
}
