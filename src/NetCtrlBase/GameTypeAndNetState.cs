/*
 * Game type codes and the client network state sequence, from the login server connection through
 * to shutdown.
 */
using System.Net.Sockets;

using P31RestKit;

namespace NetCtrlBase
{
	public enum GAME_TYPE : uint
	{
		GAME_TYPE_LOBBY = 0,
		/// <summary>
		/// Shares 0 with GAME_TYPE_LOBBY, so the two are equal and a 0 value cannot tell them
		/// apart.
		/// </summary>
		GAME_TYPE_ALL = 0,
		GAME_TYPE_TWMJ4 = 1,
		GAME_TYPE_BIG2 = 2,
		GAME_TYPE_TEXAS_POKER = 3,
		GAME_TYPE_TAKE_SEVEN = 4,
		GAME_TYPE_POKER13 = 5,
		GAME_TYPE_SHOWHAND = 6,
		GAME_TYPE_BLACKJACK = 7,
		GAME_TYPE_CHESS5 = 8,
		GAME_TYPE_LANDOWNER = 9,
		GAME_TYPE_ALLHAPPY = 10,
		GAME_TYPE_MAX = 11,
	
	};
		
	enum GNET_STATE 
	{                                
		GNET_STATE_INIT				= 0,                                      
		GNET_STATE_CONNECT_LS	    = 1,                                  
		GNET_STATE_CONNECT_CS		= 2,
		GNET_STATE_CONNECT_GS		= 3,
		GNET_STATE_RUN_CS_LOGIC		= 4,
		GNET_STATE_RUN_GS_LOGIC		= 5,
		GNET_STATE_STOP_LOGIC		= 6,
		GNET_STATE_CLOSE_AP			= 7,
		GNET_STATE_MAX,
	}
}
