/*
 * Wire definitions for the GS login link, covering the user check, building queries and building
 * upgrades. Message ids run from 512 to 522: ids 513–520 are queries and 521–522 are upgrades.
 * Messages pair a Pack=1 client request (_S) with a server reply (_R), and the *_INFO structs each
 * describe one building or building option. Field order is byte order, as no padding is added.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using P31RestKit;
using NetCtrlBase;

namespace NetCtrlBase
{
	enum LOGIN_GS_STATE 
	{
		LOGIN_GS_INIT				= 0,
		LOGIN_GS_CONNECTED			= 1,
		LOGIN_GS_LOGIN				= 2,
		LOGIN_GS_DISCONNECT			= 3,
		LOGIN_GS_DISCONNECTED		= 4,
		LOGIN_GS_IDLE				= 5,
		LOGIN_GS_ERR				= 6,
		LOGIN_GS_BUILDING			= 7,
		/// <summary>
		/// Implicitly 8, one past LOGIN_GS_BUILDING.
		/// </summary>
		LOGIN_GS_STATE_MAX,
	}

	enum GS_LB_MESSAGE
	{
		GS_LB_CHK_USER					= 512,
		GS_LB_QUERY_ALL_BUILDING_INFO = 513,
		GS_LB_QUERY_SINGLE_BUILDING_INFO = 514,
		GS_LB_QUERY_BUILDING_MAGIC_TREE = 515,
		GS_LB_QUERY_BUILDING_PRODUCER 	= 516,
		GS_LB_QUERY_BUILDING_TRAINING	= 517,
		GS_LB_QUERY_BUILDING_RD			= 518,
		GS_LB_QUERY_BUILDING_STOCK		= 519,
		GS_LB_QUERY_BUILDING_DECORATION	= 520,
		
		/// <summary>
		/// Upgrade ids follow the query ids without a gap.
		/// </summary>
		GS_LB_UPGRADE_BUILDING_MAGIC_TREE = 521,
		GS_LB_UPGRADE_BUILDING_PRODUCTION = 522,
	}
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_CHK_USER_S
	{
		/// <summary>
		/// Same fields and 80-byte layout as CS_LB_CHK_USER_S.
		/// </summary>
		public Int32 LoginKey;
		public UInt32	PLUniID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32+4)]
		public string Account;				/// const32 := USER_CARD_NAME_SIZE
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_CHK_USER_R
	{
		/// <summary>
		/// The whole reply is this one 4-byte int.
		/// </summary>
		public int State;					/// 1.alreadylogin   2.permitted	
	};

	// query all building s2c
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct BUILD_INFO {
		/// <summary>
		/// BuildType, BuildState and BuildDirection are enum-typed, so their byte width follows
		/// each enum's underlying type rather than a fixed int.
		/// </summary>
		public BUILD_TYPE BuildType;
		public UInt32	UniID;
		public int CellPosX;
		public int CellPosY;
		/// <summary>
		/// cxCell and cyCell follow the cell position; the single-building reply omits them, along
		/// with BuildType.
		/// </summary>
		public int cxCell;
		public int cyCell;
		public BUILD_STATE BuildState;
		public int Level;
		public BUILD_DIRECTION BuildDirection;
		public int Time2Built;
		public int Time2Producted;
	};
	
	// s2c
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_SINGLE_BUILDING_INFO_R
	{
		/// <summary>
		/// Puts State and PLUniID in front of the BUILD_INFO fields, minus BuildType, cxCell and
		/// cyCell.
		/// </summary>
		public int State;
		public UInt32	PLUniID;
		public UInt32	UniID;
		public int CellPosX;
		public int CellPosY;
		public BUILD_STATE BuildState;
		public int Level;
		public BUILD_DIRECTION BuildDirection;
		public int Time2Built;
		public int Time2Producted;
	};
	// c2s
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_SINGLE_BUILDING_INFO_S
	{
		/// <summary>
		/// Four 4-byte fields, 16 bytes; the same PLUniID, UniID and cell position appear in the
		/// reply.
		/// </summary>
		public UInt32	PLUniID;
		public UInt32	UniID;
		public int CellPosX;
		public int CellPosY;
	};
	
	//-----------------------------------------------------------
	// GS_LB_QUERY_ALL_BUILDING_INFO s2c
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_ALL_BUILDING_INFO_R
	{
		/// <summary>
		/// 12 bytes of three 4-byte fields; the struct itself contains no BUILD_INFO array.
		/// </summary>
		public UInt32	PLUniID;
		public int FmBuildingNo;
		public int nBuildings;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_ALL_BUILDING_INFO_S
	{
		/// <summary>
		/// Only the player id, 4 bytes.
		/// </summary>
		public UInt32	PLUniID;
	};
	
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct BUILDING_MAGIC_TREE_INFO {
		/// <summary>
		/// 64 bytes of name text, so the record is 64+4+4+4+4 = 80 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;
		public UInt32	UniID;
		public int nProducedFruits;
		public int nNeededSupplies;
		public int nNeededTimes;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_MAGIC_TREE_S
	{
		/// <summary>
		/// Style and Level, 8 bytes; the producer, training and stock requests use the same two-int
		/// layout.
		/// </summary>
		public int Style;
		public int Level;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_MAGIC_TREE_R
	{
		/// <summary>
		/// Seven ints, 28 bytes, the same layout as GS_LB_QUERY_BUILDING_PRODUCER_R.
		/// </summary>
		public int State;
		public int cxCell;
		public int cyCell;
  		public int nUpGradeCoins;
  		public int nUpGradeSupplies;
  		public int nUpGradeTime;
		public int nItems;
	};
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct BUILDING_PRODUCER_INFO {
		/// <summary>
		/// Also 80 bytes, with the same slot order as BUILDING_MAGIC_TREE_INFO.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;
		public UInt32	UniID;
		public int nProducedSupplies;
		public int nNeededCoins; 
		public int nNeededTimes;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_PRODUCER_S
	{
		public int Style;
		public int Level;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_PRODUCER_R
	{
		public int State;
		public int cxCell;
		public int cyCell;
  		public int nUpGradeCoins;
  		public int nUpGradeSupplies;
  		public int nUpGradeTime;
		public int nItems;
	};
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct BUILDING_TRAINING_INFO {
		/// <summary>
		/// One more int than the other info records, so 84 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;
		public UInt32	UniID;
		public int nProducedSoliders;
		public int nNeededCoins; 
		public int nNeededSupplies;
		public int nNeededTimes;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_TRAINING_S
	{
		public int Style;
		public int Level;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_TRAINING_R
	{
		public int State;
		public int cxCell;
		public int cyCell;
  		/// <summary>
  		/// nMaxSoliders makes this reply eight ints, 32 bytes, one more than the magic tree and
  		/// producer replies.
  		/// </summary>
  		public int nMaxSoliders;
  		public int nUpGradeCoins;
  		public int nUpGradeSupplies;
  		public int nUpGradeTime;
		public int nItems;
	};
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_STOCK_S
	{
		public int Style;
		public int Level;
	};
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_QUERY_BUILDING_STOCK_R
	{
		/// <summary>
		/// Unlike the other building replies this one has no nItems and ends with Name and UniID,
		/// for 8*4+64+4 = 100 bytes.
		/// </summary>
		public int State;
		public int cxCell;
		public int cyCell;
  		public int nMaxStocks;
  		public int nUpGradeCoins;
  		public int nUpGradeSupplies;
		public int nUpGradeIrons;
  		public int nUpGradeTime;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
		public string Name;
		public UInt32	UniID;
	};
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R
	{
		/// <summary>
		/// Three ints, 12 bytes, the same layout as GS_LB_UPGRADE_BUILDING_PRODUCTION_R.
		/// </summary>
		public int State;
		public int nCurCoins;
  		public int nCurSupplies;
	};
	//-----------------------------------------------------------
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	[System.Serializable]
	public struct GS_LB_UPGRADE_BUILDING_PRODUCTION_R
	{
		public int State;
		public int nCurCoins;
  		public int nCurSupplies;
	};
//---------------------------
}
