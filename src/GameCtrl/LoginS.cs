/*
 * Login scene whose only behaviour is next_logic, which logs the login result code that
 * GameController.GetBaseReason copies from the login connection; init and default_msg_handler
 * return 1 without acting.
 */
using NetCtrlBase;

namespace GameCtrl
{
    public class LoginS : SceenBase
    {
        public LoginS()
        {

        }

        // 初始化處理
        public int init()
        {
            return 1;
        }

        // 沒有定義的命令，作為排外處理
        public int default_msg_handler(int msg_id, uint data_len, byte[] pdata)
        {
            return 1;
        }
        
        /// <summary>
        /// Case 4 also prints now_reason1 as the count. Reason 0 is normally cleared by
        /// GetBaseReason before this runs, because that reason switches to the Character scene.
        /// Codes not listed are cleared without a log, and both fields are reset so each reason is
        /// logged once.
        /// </summary>
        public int next_logic()
        {
            if (now_reason != -1)
            {
                switch (now_reason)
                {
                    case 0:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "正常登入");
                        break;
                    case 1:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "無此帳號");
                        break;
                    case 2:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "密碼錯誤");
                        break;
                    case 3:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "本身帳號停用");
                        break;
                    case 4:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "密碼錯誤超過 " + now_reason1 + " 次，帳號鎖定");
                        break;
                    case 5:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "帳號重覆登入");
                        break;
                    case 6:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "伺服器全滿");
                        break;
                    case 7:
                        if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "伺服器維護中");
                        break;
                }

                now_reason = -1;		// 如果有取得到理由就取消了
                now_reason1 = -1;		// 如果有取得到理由就取消了
            }
            
		    return 1;
        }
    }
}
