/*
 * Base for the scene classes. It holds the reason codes GameController copies in, a flags_ word,
 * and static helpers that set, clear and test bits in such a word; dispatch_msg is the shared
 * first step for incoming messages.
 */
using NetCtrlBase;

namespace GameCtrl
{
    public class SceenBase
    {
        public int now_reason;              // 最近的訊息原因
        public int now_reason1;             // 最近的訊息原因

        public uint flags_;                  // 狀態旗標
        
        public JSceneUserDataBase[] scene_users_data_;	// 會呈現在場上的玩家資料，有些是非玩家角色
        public uint scene_user_data_size_;

        private uint max_men_in_grp_;			// 一組最多的人數，限制組隊或對戰的數量
        private uint user_idx_;				    // 使用者ID

        public SceenBase()
        {
            flags_ = 0;
            scene_user_data_size_ = 0;
            // A now_reason of -1 marks that no reason is pending for the subclasses' next_logic.
            now_reason = -1;
        }

        public uint max_men_in_grp
        {
            get { return max_men_in_grp_; }
            set { max_men_in_grp_ = value; }
        }

        public uint user_idx
        {
            get { return user_idx_; }
            set { user_idx_ = value; }
        }

        //------------------------------------

        // 設定旗標
        public static uint SET_BIT_FIELD(uint flag, uint bit)
        {
            // Example: flag 1 with bit 4 gives 5. The flag is passed by value, so callers must
            // store the returned word.
            flag |= bit;

            return flag;
        }

        // 移除旗標
        public static uint CANCEL_BIT_FIELD(uint flag, uint bit)
        {
            // Example: CANCEL_BIT_FIELD(5, 4) gives 5 & ~4 = 1.
            flag &= ~(bit);

            return flag;
        }
        // 是否為此狀態
        public static bool IF_BIT_FIELD(uint flag, uint bit)
        {
            // True when any bit of the mask is set, so a mask with several bits does not require
            // all of them.
            if ((flag & bit) != 0)
            {
                return true;
            }
            return false;
        }
        
        //------------------------------------
        public void fini()
        {
	    }
        
        public void send_users_info_msg(uint array_size, byte[] user_idx_array)
        {

	    }

	    protected bool create_objects()
        {
		    return true;
	    }

	    protected void destroy_objects()
        {
	    }

        private void destroy_scene_users_data()
        {
        }

        public int dispatch_msg(int msg_id, uint data_len, byte[] data)
        {
            // 沒資料
            if (data_len > 0 && data.Length == 0)
            {
                return -1;
            }

            // Every path returns -1, including message 2048, so callers fall through to their
            // default_msg_handler; a positive data_len with an empty array also returns -1.
            switch (msg_id)
            {
                case 2048:      // CS_LB_ENTER_GAME_R
                    break;
                default:
                    return -1;
            }
            return -1;
        }
    }
}
