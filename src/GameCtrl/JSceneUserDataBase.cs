/*
 * Marshalled per-user scene record: a size, a flag for whether user info was received, and the
 * user info itself.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using P31RestKit;
using NetCtrlBase;
using GameCtrl;
using Paladin;
using Paladin.Game;

namespace GameCtrl
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct JSceneUserDataBase 
	{
		public uint size_;
		public bool 	got_user_info_;
		public JGLCliUserInfo user_info_;
	};
}
