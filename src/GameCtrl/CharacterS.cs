/*
 * Runs the character step after login. It keeps the player's career and equipment indices in
 * PlayerPrefs, sends them to the server and turns each server reply into a single state value in
 * flags_. GameController calls init on entering the character scene, passes each received message
 * to default_msg_handler and calls next_logic on every loop to report the reason copied in from
 * the connection. The PlayerPrefs keys written by a reply are the same ones SendToSetCharacterData
 * reads back, so a reply that stores indices also sets what the next send will carry.
 * SendToPostSysMsg_MyTest builds a system message locally and queues it so that it comes back
 * through the same handler.
 */
using System;
using System.Text;
using NetCtrlBase;
using UnityEngine;

namespace GameCtrl
{
    public class CharacterS: SceenBase
    {
        /// <summary>
        /// The values are distinct bits, yet the handler below assigns flags_ outright rather than
        /// setting bits, so flags_ holds only one of these states at a time.
        /// </summary>
        public enum CHARACTERS_STATE
        {
            CHARACTERS_STATE_INIT = 1,
            CHARACTERS_STATE_SET_PLAYER = 2,
            CHARACTERS_STATE_GET_PLAYER = 4,
            CHARACTERS_STATE_ERROR = 8,
            CHARACTERS_STATE_WAIT_TO_SCEEN = 128
        };

        public CharacterS()
        {
        }

        /// <summary>
        /// Resets the stored character to defaults: career 1, every equipment index 0, and no
        /// pending system message (type -1, empty text).
        /// </summary>
        public void InitCharacterData()
        {
            PlayerPrefs.SetInt("MyChCareerIdx",1);
            PlayerPrefs.SetInt("MyChHeadIdx",0);
            PlayerPrefs.SetInt("MyChBodyIdx",0);
            PlayerPrefs.SetInt("MyChWeaponIdx",0);
            PlayerPrefs.SetInt("MyChShieldIdx",0);
            PlayerPrefs.SetInt("PostSysMsgType", -1);
            PlayerPrefs.SetString("PostSysMsg", String.Empty);
        }

        public int init()
        {
            // GameController.create_character_object calls this each time the character scene is
            // entered, so the stored indices go back to defaults before any server reply arrives.
            InitCharacterData();
            
            // This is an assignment, not SET_BIT_FIELD, so any earlier state is discarded.
            flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_INIT;

            return 0;
        }

        /// <summary>
        /// Decodes one received message by ID and updates PlayerPrefs and flags_; IDs not listed
        /// are ignored, and every path returns 0.
        /// </summary>
        public int default_msg_handler(int msg_id,uint data_len,byte[] pdata)
        {
            switch (msg_id)
            {
                        case (int)CS_LB_MESSAGE.CS_LB_GET_CHARACTER:
                            {
                                NetCtrlBase.CS_LB_GET_CHARACTER_R command = NetCtrlBase.NetCtrlCS.CS_LB_GET_CHARACTER_R2Struct(pdata);
                                if (UnityEngine.Debug.isDebugBuild)
                                    UnityEngine.Debug.Log(" CS_LB_GET_CHARACTER - State : " + command.State);                          

                                // State 2 resets to defaults and moves to SET_PLAYER; 1 copies the
                                // server's five indices and moves to GET_PLAYER; 0 moves to ERROR;
                                // any other value changes nothing beyond the log line.
                                if (command.State == 2)
                                {
                                    // 初始化資料
                                    InitCharacterData();
                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_SET_PLAYER;
                                }
                                else if (command.State == 1)
                                {
                                    PlayerPrefs.SetInt("MyChCareerIdx", command.CareerIdx);
                                    PlayerPrefs.SetInt("MyChHeadIdx", command.HeadIdx);
                                    PlayerPrefs.SetInt("MyChBodyIdx", command.BodyIdx);
                                    PlayerPrefs.SetInt("MyChWeaponIdx", command.WeaponIdx);
                                    PlayerPrefs.SetInt("MyChShieldIdx", command.ShieldIdx);
                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_GET_PLAYER;
                                }
                                else if (command.State == 0)
                                {

                                    if (UnityEngine.Debug.isDebugBuild)
						                UnityEngine.Debug.Log(" CS_LB_GET_CHARACTER - failed ");

                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_ERROR;
                                }
                            }
                            break;
			            case (int)CS_LB_MESSAGE.CS_LB_SET_CHARACTER:
                            {
                                CS_LB_SET_CHARACTER_R command = NetCtrlBase.NetCtrlCS.CS_LB_SET_CHARACTER_R2Struct(pdata);

                                // Both 2 and 1 end in GET_PLAYER, but only 1 overwrites the stored
                                // indices with the server's copy, so after 2 the PlayerPrefs
                                // values stay unchanged.
                                if (command.State == 2)
                                {
                                    if (UnityEngine.Debug.isDebugBuild)
                                        UnityEngine.Debug.Log(" CS_LB_SET_CHARACTER - State : Has been set too ");

                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_GET_PLAYER;
                                }
                                else if (command.State == 1)
                                {
                                    PlayerPrefs.SetInt("MyChCareerIdx", command.CareerIdx);
                                    PlayerPrefs.SetInt("MyChHeadIdx",  command.HeadIdx);
                                    PlayerPrefs.SetInt("MyChBodyIdx", command.BodyIdx);
                                    PlayerPrefs.SetInt("MyChWeaponIdx", command.WeaponIdx);
                                    PlayerPrefs.SetInt("MyChShieldIdx", command.ShieldIdx);

                                    if(UnityEngine.Debug.isDebugBuild)
                                        UnityEngine.Debug.Log(" CS_LB_SET_CHARACTER - State : OK  ");

                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_GET_PLAYER; 
                                }
                                else if (command.State == 0)
                                {
						            if (UnityEngine.Debug.isDebugBuild)
							            UnityEngine.Debug.Log(" CS_LB_SET_CHARACTER - failed ");

                                    flags_ = (uint)CHARACTERS_STATE.CHARACTERS_STATE_ERROR; 
                                }
                            }
                            break;
			            case (int)CS_LB_MESSAGE.CS_LB_POST_SYS_MSG:
                            {	
#region "convert PlayerPrefs and myStringBufData"
				                // The payload layout matches SendToPostSysMsg_MyTest: a 2-byte
				                // type, a 2-byte length, then UTF-16 text starting at offset 4.
				                CS_LB_POST_SYS_MSG_R command = NetCtrlBase.NetCtrlCS.CS_LB_POST_SYS_MSG_R2Struct(pdata);		

                                PlayerPrefs.SetInt("PostSysMsgType", command.MsgType);

				                // Clamps the declared text length to the bytes actually present
				                // after the 4-byte header. Example: MsgLen 10 with a 12-byte pdata
				                // gives min(10, 8) = 8 bytes, which is four UTF-16 characters.
				                int msg_len = Math.Max(0, Math.Min((int)command.MsgLen, pdata.Length - 4));

				                byte[] btmp_ret = new byte[msg_len];

                                for (int i = 0;i < btmp_ret.Length;i++)
                                {
                                    btmp_ret[i] = 0;
                                }
																																		
				                Array.Copy(pdata,4,btmp_ret,0,msg_len);
				
				                // 指定編碼-中文
				                string ret = Encoding.Unicode.GetString(btmp_ret);
				
				                // The decoded text replaces any earlier message stored under the
				                // same key.
				                PlayerPrefs.SetString("PostSysMsg", ret);
#endregion
#region "Log"
                                if (UnityEngine.Debug.isDebugBuild)
						            UnityEngine.Debug.Log(" CS_LB_POST_SYS_MSG - Type: " + command.MsgType + " Msg: "+ ret);
#endregion
                            }
			                break;
                        default:
                            break;
                }
            return 0;
        }

        /// <summary>
        /// Reads the five stored indices and sends them to the server. The send goes out only while
        /// the current scene is Character or Buildings, as routed by GameController.send_net_msg,
        /// and any exception is only logged.
        /// </summary>
        public void SendToSetCharacterData()
        {
            try
            {
#region "Send"
                // 送出訊息
                NetCtrlBase.CS_LB_SET_CHARACTER_S command;
			    command = new NetCtrlBase.CS_LB_SET_CHARACTER_S();
			    command.CareerIdx = PlayerPrefs.GetInt("MyChCareerIdx");
			    command.HeadIdx = PlayerPrefs.GetInt("MyChHeadIdx");
			    command.BodyIdx = PlayerPrefs.GetInt("MyChBodyIdx");
			    command.WeaponIdx = PlayerPrefs.GetInt("MyChWeaponIdx");
			    command.ShieldIdx = PlayerPrefs.GetInt("MyChShieldIdx");

			    // The length argument is the fixed value 20, not the length of the serialized
			    // array.
			    GameCtrl.GameController.send_net_msg((int)CS_LB_MESSAGE.CS_LB_SET_CHARACTER, 20u, NetCtrlBase.NetCtrlCS.CS_LB_SET_CHARACTER_S2Byte(command));
#endregion
            }
            catch (Exception ex)
            {
                if (UnityEngine.Debug.isDebugBuild)
                {
			        UnityEngine.Debug.Log("*Error : SendToSetCharacterData fail. " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Returns false only when sending throws, not when no connection matched the current
        /// scene.
        /// </summary>
        public bool SendToEnterGame()
        {
            try
            {
#region "Send"
                // 送出訊息
                GameController.send_net_msg((int)CS_LB_MESSAGE.CS_LB_QUERY_GS);
#endregion
            }
            catch (Exception ex)
            {
                if (UnityEngine.Debug.isDebugBuild)
                {
			        UnityEngine.Debug.Log("*Error : SendToEnterGame fail. " + ex.ToString());
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// There is no try/catch here, so a send failure propagates to the caller.
        /// </summary>
        public void SendToGetCharacterDataTest()
        {
            GameController.send_net_msg((int)CS_LB_MESSAGE.CS_LB_GET_CHARACTER);
        }

        /// <summary>
        /// Builds a system message in the layout default_msg_handler decodes and queues it locally
        /// through send_net_msg_tomytest, so game_loop handles it as if it had been received; a
        /// null mymsg throws and is only logged.
        /// </summary>
        public void SendToPostSysMsg_MyTest(short mytype,string mymsg)
        {
            try
            {
                byte[] btmp_part;
                // The buffer is 4 header bytes plus 2 bytes per UTF-16 char. Example: "Hi" gives 4
                // + 2*2 = 8 bytes, MsgLen 4, and a queued length of 4 + 2 + 2 = 8.
                byte[] btmp = new byte[4 + mymsg.Length* 2];
                int istrlen = 0;

                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.Log("mymsg.Length : " + mymsg.Length);

                NetCtrlBase.CS_LB_POST_SYS_MSG_R command;
                    command = new CS_LB_POST_SYS_MSG_R();

                command.MsgType = mytype;
                // Shifting left by one doubles the character count into a byte count.
                command.MsgLen = (short)(mymsg.Length<<1);


                for (int i = 0; i < btmp.Length; i++)
                {
                    btmp[i] = 0;
                }

                // The write position advances 2 bytes after each header field, which places the
                // type at 0, the length at 2 and the text at 4.
                btmp_part = BitConverter.GetBytes(command.MsgType);
                Array.Copy(btmp_part,0,btmp,istrlen,btmp_part.Length);
                istrlen += 2;
                btmp_part = BitConverter.GetBytes(command.MsgLen);
                Array.Copy(btmp_part,0,btmp,istrlen,btmp_part.Length);
                istrlen += 2;
                // Encoding.Unicode yields exactly 2 bytes per char, so the text fills the
                // remaining space exactly.
                btmp_part = Encoding.Unicode.GetBytes(mymsg);
                Array.Copy(btmp_part,0,btmp,istrlen,btmp_part.Length);
                istrlen += (mymsg.Length * 2);

                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.Log("send_net_msg_tomytest ");

                // The queued entry is CommendType 2, the type game_loop dispatches, and it lands
                // in a queue only while the scene is Character or Buildings.
                GameController.send_net_msg_tomytest((int)CS_LB_MESSAGE.CS_LB_POST_SYS_MSG ,(uint)(command.MsgLen + 2 + 2) ,btmp);
            }
            catch (Exception ex)
            {
                if (UnityEngine.Debug.isDebugBuild)
                {
			        UnityEngine.Debug.Log("*Error : SendToPostSysMsg_MyTest fail. " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reports the reason that GameController.GetBaseReason copied from the connection, in
        /// debug builds only, then clears it; values outside 0 to 3 are cleared without a log, and
        /// now_reason1 is left as set.
        /// </summary>
        public int next_logic()
        {
            if (now_reason != -1)
            {
                switch (now_reason)
                {
                    case 0:
                        if (UnityEngine.Debug.isDebugBuild)
                            UnityEngine.Debug.Log("Character-" + "未經由合法的連線過程");
                        break;
                    case 1:
                        if (UnityEngine.Debug.isDebugBuild)
                            UnityEngine.Debug.Log("Character-" + "成功");
                        break;
                    case 2:
                        if (UnityEngine.Debug.isDebugBuild)
                            UnityEngine.Debug.Log("Character-" + "主機維護中無法登入");
                        break;
                    case 3:
                        if (UnityEngine.Debug.isDebugBuild)
                            UnityEngine.Debug.Log("Character-" + "帳號重覆登入");
                        break;
                }

                now_reason = -1;		// 如果有取得到理由就取消了
            }
            return 0;
        }

    }
}
