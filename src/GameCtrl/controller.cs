/*
 * Defines the shared codes and fixed-layout records this program uses: bit flags for controller
 * state, numeric game and card type codes, numbered message ids for server-side and client-side
 * traffic, and structs for scores and user data. Each struct uses sequential layout with an
 * explicit Pack and Size, so it marshals to a fixed byte image. Field order, field types and
 * string lengths therefore decide every later field offset. The message enums mark the edges of
 * their ranges with FIRST and MAX members.
 */
using System;
using System.Runtime.InteropServices;

namespace GameCtrl
{
/// <summary>
/// Each member is a single bit, so several states can be combined with OR and tested with AND, e.g.
/// 0x1 | 0x4 = 0x5 means group set and real-time type but not initialised.
/// </summary>
public enum GAMECONTROLLER_STATE : uint
{
    GAMECONTROLLER_GROUP_SETTED 		= 0x00000001, //是否在有效游戏房间 Root.cpp中设置该标识
    GAMECONTROLLER_INIT 			= 0x00000002, //是否初始化 Root.cpp中设置该标识
    GAMECONTROLLER_REAL_TIME_GAME_TYPE 	= 0x00000004, //实时游戏类型
};

public enum GAME_TYPE
{
	GAME_TYPE_LOBBY	        = 0, 	//系统
	/// <summary>
	/// Shares the value 0 with GAME_TYPE_LOBBY, so a switch or comparison cannot tell the two
	/// apart, and converting 0 back to a name may give either one.
	/// </summary>
	GAME_TYPE_ALL	        = 0, 	//所有游戏, 以防万一
	GAME_TYPE_TWMJ4	        = 1,	//台湾麻将4张
	GAME_TYPE_BIG2			= 2,	//大老2
	GAME_TYPE_TEXAS_POKER	= 3,	//德州扑克
	GAME_TYPE_TAKE_SEVEN	= 4,	//7张牌
	GAME_TYPE_POKER13		= 5,	//13支
	GAME_TYPE_SHOWHAND	    = 6,	//梭哈
	GAME_TYPE_BLACKJACK		= 7,	//21点
	GAME_TYPE_CHESS5		= 8,    //五子棋
	GAME_TYPE_LANDOWNER     = 9,    //斗地主
	GAME_TYPE_ALLHAPPY     	= 10,   //幸运五张
	/// <summary>
	/// Takes the implicit value 11, one past the last real game, so it works as an upper bound for
	/// range checks.
	/// </summary>
	GAME_TYPE_MAX			        //此类型不可使用
};

public enum CARD_TYPE
{
	CARD_TYPE_FREE	    = 0, 	//免费玩家
	CARD_TYPE_MEMBER	= 1,	//收费玩家(会员)
	CARD_TYPE_CARD		= 2,	//计时玩家(时间卡)
	/// <summary>
	/// Implicitly 2 + 1 = 3, an exclusive bound on the card types.
	/// </summary>
	CARD_TYPE_MAX
};

public enum CLIMSG_MSG
{
    /// <summary>
    /// Has the same number, 3070, as GLCLIMSG_GAME_SERVER_MSG, so code that sees only the number
    /// cannot tell which enum it came from.
    /// </summary>
    CLIMSG_HOST_MSG         = 3070, //上位机转发到客户端
}

public enum GLSRVMSG_MSG
{
	/// <summary>
	/// Shares 2100 with GLSRVMSG_GROUP_SETTED, so a range starting here includes that first
	/// message.
	/// </summary>
	GLSRVMSG_FIRST              = 2100,   //处理消息的起始位
	GLSRVMSG_GROUP_SETTED       = 2100,   //客户端通知root修改了他的房间信息
	GLSRVMSG_TALK_TEXT          = 2101,   //文本消息
	GLSRVMSG_TALK_SOUND         = 2102,   //语音文件
	GLSRVMSG_USER_INFO          = 2103,   //获取玩家信息
	GLSRVMSG_GAME_CONTINUE      = 2104,   //开始游戏(群主请求下一局游戏开始)
	GLSRVMSG_BROADCAST          = 2105,   //广播消息
	GLSRVMSG_RESPONSE_SYNC      = 2106,   //是否同步
	GLSRVMSG_READY              = 2107,   //玩家请求开始游戏, 即准备状态
	/// <summary>
	/// The numbering jumps from 2107 to 3098 here, so the ids are not contiguous between FIRST and
	/// MAX.
	/// </summary>
	GLSRVMSG_GET_TIME           = 3098,   //获取游戏时间
	GLSRVMSG_SET_TIME           = 3099,   //游戏时间已到, 由逻辑园区发送
	GLSRVMSG_GET_TIME_BASE      = 3100,   //根据免费时长计算出的变量, 变量取决于团队人数
	GLSRVMSG_SET_TIME_BASE      = 3101,   //设置时间基数
	GLSRVMSG_RUN_LOGIC          = 3103,   //唤醒逻辑服务器
	GLSRVMSG_POINT_REFRESH      = 3104,   //更新玩家点值
	GLSRVMSG_ABSOLUTE_POINTS    = 3105,   //刷新玩家点值
	GLSRVMSG_WARE_REFRESH       = 3106,   //更新玩家商品
	GLSRVMSG_ABSOLUTE_WARES     = 3107,   //刷新玩家商品
	GLSRVMSG_LOTTERY_REFRESH    = 3108,   //更新玩家奖券
	GLSRVMSG_ABSOLUTE_LOTTERYS  = 3109,   //刷新玩家奖券
	GLSRVMSG_SET_GRP_LOOPS      = 3110,   //设置最大轮数
	GLSRVMSG_GAME_SCORE         = 3111,   //游戏积分
	GLSRVMSG_USER_JOIN_GAME     = 3112,   //用户加入游戏
	GLSRVMSG_CHECK_ONLINE       = 3113,   //通告服务器游戏是否已全部启动
	GLSRVMSG_USER_LEAVE         = 3114,   //我要离开房间
	GLSRVMSG_FORCE_KICK_USER    = 3115,   //服务器管理用户添加该行为 not-code, 逻辑服务按作号踢人
	GLSRVMSG_DONKEY_MSG         = 3158,   //游戏示例消息
	GLSRVMSG_GOTO_WAIT_SCENE    = 3159,   //由逻辑发送, 让客户端在3秒后切换到等待场景, 主要为了用于小游戏
	/// <summary>
	/// One past the last id, 3159, so it serves as an exclusive upper bound.
	/// </summary>
	GLSRVMSG_MAX                = 3160,   //非法值
};

public enum GLCLIMSG_MSG
{
	GLCLIMSG_FIRST              = 2048,   //处理消息的起始位
	GLCLIMSG_GROUP_SETTED       = 2048,   //房间已设置
	GLCLIMSG_USER_INFO          = 2049,   //玩家信息
	GLCLIMSG_GAME_CONTINUE      = 2050,   //开始游戏
	GLCLIMSG_BROADCAST          = 2051,   //广播消息
	GLCLIMSG_RESPONSE_SYNC      = 2052,   //游戏同步完成, 已由客户端自行处理
	GLCLIMSG_TALK_TEXT          = 2053,   //文本消息
	GLCLIMSG_TALK_SOUND         = 2054,   //语音消息
	GLCLIMSG_KICK_OUT           = 2055,   //踢出玩家
	GLCLIMSG_GOTO_GROUP_BALANCE = 2056,   //根据参数，跳转到月球房间，这是logout收到消息
    GLCLIMSG_USER_JOIN_GAME     = 2057,   //有玩家加入游戏
    GLCLIMSG_USER_LEAVE_GAME    = 2058,   //有玩家退出游戏
    GLCLIMSG_GAME_LOGIC_MSG     = 2059,   //控制器要求客户端，转发/播放 多个逻辑客服端的消息
	/// <summary>
	/// The numbering jumps from 2059 to 3069, leaving a gap inside the FIRST..MAX span.
	/// </summary>
	GLCLIMSG_GOTO_GROUP_BALANCE2 = 3069,  //这是vvclient收到是消息
	GLCLIMSG_GAME_SERVER_MSG     = 3070,  //上位发送指令给客户端
	GLCLIMSG_GOTO_WAIT_SCENE     = 3071,  //值为true时, 表示3秒后切换到等待场景, 主要用于小游戏
	GLCLIMSG_MAX                 = 3072,  //非法值
};

public enum GRP_TYPE
{
    GRP_TYPE_STC_PLAYERS = 0,
    GRP_TYPE_DYN_PLAYERS = 1,
};

public enum JGameScene
{
    GAMESCENE_LOGO = 0,
    GAMESCENE_LOGIN = 1,
    GAMESCENE_CHAEACTER = 2,
    GAMESCENE_GAME_BUILDINGS = 3,
    GAMESCENE_GAME_FIGHTING = 4,
    GAMESCENE_MAX
};

/// <summary>
/// Holds 18 ints of 4 bytes each, 18 × 4 = 72, which matches Size; adding a field without raising
/// Size breaks the layout.
/// </summary>
[StructLayout(LayoutKind.Sequential,Pack = 4,Size = 72)]
[Serializable]
public struct GAME_SCORE
{
	public int ID;
	public int Score;
	public int Total;
	public int Win;
	public int Loss;
	public int Draw;
	public int Level;
	public int Fame;
	public int Custom1;
	public int Custom2;
	public int Custom3;
	public int Custom4;
	public int Custom5;
	public int Custom6;
	public int Custom7;
	public int Custom8;
	public int Custom9;
	public int Custom10;
};

/// <summary>
/// Pack = 1 places fields with no padding, and Size pins the total at 552 bytes. Any change to a
/// field, including the nested JResult, JResponseMsg, GAME_SCORE and JPaperDollData, shifts every
/// later offset.
/// </summary>
[StructLayout(LayoutKind.Sequential,Pack = 1,Size = 552)]
[Serializable]
internal struct GLUserData
{
	public uint gl_flags_;
	public uint user_idx_;
	public JResult btn_result_; //gamectrl is writable

	//--------从用户表读取数据----
	public double entry_points_;
	public double total_points_;
	public double prev_points_;
	public uint entry_lotterys_;
	public uint total_lotterys_;
	public uint prev_lotterys_;
	public uint entry_wares_;
	public uint total_wares_;
	public uint prev_wares_; 

	public uint logout_count_;
	public uint lose_link_count_; //连续掉线计数
	public uint war_points_;   //战功, 用于提升英雄等级(以后再扩充)

	public uint win_count_;
	public uint lose_count_;
	public uint draw_count_;
	public uint level_;    //用户级别
	public uint play_count_;

	public double win_lose_points_;  //game使用
	public double amount_points_;    //如果有赋值, 表约定了此值
	public int win_lose_lotterys_;
	public int amount_lotterys_;

	public int db_arg1_;   //服务器端使用, 用于记录额外存在数据库中的数据
	public int db_arg2_;   //服务器端使用
	public int db_arg3_;
	public int db_arg4_;
	public int db_arg5_;
	public int db_arg6_;
	public int db_arg7_;
	public int db_arg8_;
	public int db_arg9_;
	public int db_arg10_;

	public uint last_access_;
	//~~~~~~~~data filed end~~~~~~~~~

	public JResponseMsg response_msg_;
	public GAME_SCORE game_score_;
	public uint card_name_ptr_;
	public uint nick_name_ptr_;
	public uint sign_name_ptr_;
	/// <summary>
	/// With the default Ansi character set, each ByValTStr field takes its SizeConst in bytes
	/// inline. Longer strings are cut to fit, and the last byte holds the terminator.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public string card_name_buff_;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string nick_name_buff_;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string sign_name_buff_;
	public int basic_points_;
	public JPaperDollData pd_data_;
};

/// <summary>
/// Holds five 4-byte ints, 5 × 4 = 20 bytes, matching Size; it is embedded at the end of
/// GLUserData.
/// </summary>
[StructLayoutAttribute(LayoutKind.Sequential,Pack = 4,Size = 20)]
[Serializable]
public struct JPaperDollData
{
	public int sex_;
	public int head_;
	public int eye_;
	public int hair_;
	public int cloth_;
};

/// <summary>
/// The declared fields add up to exactly Size: 12 + 3 × 66 + 2 × 8 + 11 × 4 + 5 × 4 = 290 with no
/// padding under Pack = 1.
/// </summary>
[StructLayout(LayoutKind.Sequential,Pack = 1,Size = 290)]
[Serializable]
public struct JGLCliUserInfo
{
	public uint size_;
	public uint user_idx_;
	public uint state_;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66)] public string user_name_;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66) ] public string nick_name_;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 66) ] public string sign_name_;
    public double entry_points_;
    public double total_points_;
	public uint entry_lotterys_;
	public uint total_lotterys_;
	public uint entry_wares_;
	public uint total_wares_;
	public uint war_points_;
    public uint play_count_;
    public uint win_count_;
    public uint lose_count_;
    public uint draw_count_;
    public uint level_;
	public uint flags_;
	//~~~~~~如果上面的字段有修改, 下面也要修改~~~~
	public int sex_;
	public int head_;
	public int eye_;
	public int hair_;
	public int cloth_;
};
}
