/*
 * Top-level client loop. It shares one network object statically (myNet, with its LS, CS and GS
 * connections), keeps one object per scene, and tracks the current scene in a static id. After
 * init, each game_loop call polls the network, applies login results through GetBaseReason (which
 * can switch the scene), dispatches at most one queued message per connection to the current
 * scene, and then runs that scene's next_logic. The static send helpers route outgoing messages,
 * or locally queued test messages, to CS or GS by the current scene, so a message from any other
 * scene is not sent.
 */
using System;
using NetCtrlBase;
using UnityEngine;

namespace GameCtrl
{
    public class GameController
    {
        /// <summary>
        /// This is static, so the static send helpers and every GameController share one network
        /// state.
        /// </summary>
        public static NetCtrlBase.NetCtrlAll myNet = new NetCtrlBase.NetCtrlAll();
        public LogoBase Logo = new LogoBase();
        public LoginS Login = new LoginS();
        public CharacterS Character = new CharacterS();
        public BuildingsS Buildings = new BuildingsS();
        public uint user_idx_;              // 使用者ID
        private uint flags_;                  

        /// <summary>
        /// Static and shared by all instances; 5 is the starting value that game_loop and
        /// next_scene treat as the state before the login scene.
        /// </summary>
        private static int game_scene_id_;      // 畫面

        public GameController()
        {
            game_scene_id_ = 5;
        }

        public bool init(string account,string password)
        {
            // Runs only once: a second call finds the INIT bit set and returns false without
            // reloading the server list or the credentials.
            if (SceenBase.IF_BIT_FIELD(flags_, (uint)GAMECONTROLLER_STATE.GAMECONTROLLER_INIT))
            {
                return false;
            }

            // Until this bit is set, game_loop returns 1 and does nothing.
            flags_ = SceenBase.SET_BIT_FIELD(flags_, (uint)GAMECONTROLLER_STATE.GAMECONTROLLER_INIT);
            myNet.InitLoginServerList("Conf/FrontServerList");

            myNet.KeyAccountPwLS(account,password);

            return true;
        }

        // 處理網路封包
        public int game_loop()
        {
            if (!SceenBase.IF_BIT_FIELD(flags_, (uint)GAMECONTROLLER_STATE.GAMECONTROLLER_INIT))
            {
                return 1;
            }

            myNet.RunLoop();

            // Reasons are applied before dispatch, so a scene switch made here already routes this
            // call's messages to the new scene.
            GetBaseReason();

            // 將所收到的封包丟到處理部份，以Command的方式區分
            if (myNet.CS.ProceBufferQueueList.Count > 0 && myNet.CS.ProceBufferQueueList[0].CommendType == 2)
            {
                // Only the front entry is dispatched, and only when it is CommendType 2; an entry
                // of another type at the front stays in place, and nothing behind it is dispatched
                // by this loop.
                dispatch_net_msg(myNet.CS.ProceBufferQueueList[0].CommendID, myNet.CS.ProceBufferQueueList[0].SizeLen, myNet.CS.ProceBufferQueueList[0].pData);
                myNet.CS.ProceBufferQueueList.RemoveAt(0);      // 處理一次就砍掉 (the queue it came from)
                myNet.CS.m_Connect.WriteLog(" game_loop -- myNet.CS.ProceBufferQueueList.Count : " + myNet.CS.ProceBufferQueueList.Count);
            }   

            if (myNet.GS.ProceBufferQueueList.Count > 0 && myNet.GS.ProceBufferQueueList[0].CommendType == 2)
            {
                dispatch_net_msg(myNet.GS.ProceBufferQueueList[0].CommendID, myNet.GS.ProceBufferQueueList[0].SizeLen, myNet.GS.ProceBufferQueueList[0].pData);
                myNet.GS.ProceBufferQueueList.RemoveAt(0);      // 處理一次就砍掉 (the queue it came from)
                myNet.GS.m_Connect.WriteLog(" game_loop -- myNet.GS.ProceBufferQueueList.Count : " + myNet.GS.ProceBufferQueueList.Count);
            }
            
            // On the first loop after construction, this moves from the starting id 5 into the
            // login scene.
            if (game_scene_id_ == 5)
            {
                next_scene((int)JGameScene.GAMESCENE_LOGIN);            // for login or other
            }
            
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_LOGIN)            // for login or other
            {
                Login.next_logic();
            }
			else if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
			{
                Character.next_logic();
			}
			else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
			{
                Buildings.next_logic();
			}
			else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_FIGHTING)
			{
			}

            return 0;
        }

        // 丟給objset去解開資料內容 並且回傳結果
        public int dispatch_net_msg(int msg_id, uint data_len, byte[] data)
        {
            // Returns -1 for scenes without a handler. For Character, SceenBase.dispatch_msg
            // returns -1 on every path, so default_msg_handler always decodes the message and its
            // 0 becomes the result.
            int iret = -1;
            if (game_scene_id_ == (int)JGameScene.GAMESCENE_LOGIN)
            {
            }
            
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
            {
                iret = Character.dispatch_msg(msg_id, data_len, data);

                if (iret != 0)
                {
                    iret = Character.default_msg_handler(msg_id, data_len, data);
                }

            }

            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
            {
                iret = Buildings.dispatch_msg(msg_id, data_len, data);

                if (iret != 0)
                {
                    iret = Buildings.default_msg_handler(msg_id, data_len, data);
		        }

            }

           else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_FIGHTING)
           {
           }
            return iret;
        }

        // 發送網路命令
        public static int send_net_msg(int msg_id)
        {
            // Sends a message with no body on the connection that matches the scene: CS in
            // Character, GS in Buildings, and nothing otherwise. It returns 1 in every case, so
            // callers cannot tell whether anything was sent.
            if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
            {
			    myNet.CS.m_Connect.SendData(msg_id);
            }
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
            {
			    myNet.GS.m_Connect.SendData(msg_id);
            }
            
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" send_net_msg - game_scene_id_: " + game_scene_id_);

            return 1;
        }
        // 發送網路命令
        public static int send_net_msg(int msg_id, uint data_len, byte[] data)
        {
            // Uses the same routing with a body; data_len is passed through as the send length.
            if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
            {
			    myNet.CS.m_Connect.SendData(msg_id, data, (int)data_len);
            }
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
            {
			    myNet.GS.m_Connect.SendData(msg_id, data, (int)data_len);
            }

            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" send_net_msg - game_scene_id_: " + game_scene_id_);
            return 1;
        }

        /// <summary>
        /// Loops a message back instead of sending it: it wraps the message as a type 2 CtrlBuffer
        /// and appends it to the CS or GS receive queue, so a later game_loop dispatches it to the
        /// current scene.
        /// </summary>
        public static int send_net_msg_tomytest(int msg_id) 
        {
            CtrlBuffer tmpCtrlBuffer = new CtrlBuffer((ushort)2, (ushort)msg_id, (ushort)0, null);

            if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
            {
			    myNet.CS.ProceBufferQueueList.Add(tmpCtrlBuffer);
            }
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
            {
			    myNet.GS.ProceBufferQueueList.Add(tmpCtrlBuffer);
            }
			
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" send_net_msg_tomytest - game_scene_id_: " + game_scene_id_);

            return 1;
        }

        public static int send_net_msg_tomytest(int msg_id, uint data_len, byte[] data) 
        {
            // data_len is cast to ushort for the buffer size, so values above 65535 wrap.
            CtrlBuffer tmpCtrlBuffer = new CtrlBuffer((ushort)2, (ushort)msg_id, (ushort)data_len, data);

            if (game_scene_id_ == (int)JGameScene.GAMESCENE_CHAEACTER)
            {
			    myNet.CS.ProceBufferQueueList.Add(tmpCtrlBuffer);
            }
            else if (game_scene_id_ == (int)JGameScene.GAMESCENE_GAME_BUILDINGS)
            {
			    myNet.GS.ProceBufferQueueList.Add(tmpCtrlBuffer);
            }

            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" send_net_msg_tomytest - game_scene_id_: " + game_scene_id_);

            return 1;
        }
        public static void CloseConnect()
        {
            myNet.CloseAllConnect();
        }
        /// <summary>
        /// Only logs the message and returns 1.
        /// </summary>
        public int exit_game_app(string exit_msg)
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" exit_game_app : exit_msg " + exit_msg);

            return 1;
        }

        public int exit_game_app()
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" exit_game_app : ");

            return 1;
        }

        /// <summary>
        /// Creates the target scene's object, loads its Unity level where there is one, and commits
        /// the new id only if creation reported success.
        /// </summary>
        public bool next_scene(int scene_id)
        {
            bool ret = false;

            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" next_scene : scene_id " + scene_id); 

            switch (scene_id)
            {
                    case (int)JGameScene.GAMESCENE_LOGIN:     // 登入伺服器畫面
                        // Login is created only from the starting id 5, so asking for it from any
                        // other scene returns false and leaves the id unchanged.
                        if (game_scene_id_ == 5)
                        {
                            ret = create_login_object();
                        }

                        break;

			        case (int)JGameScene.GAMESCENE_CHAEACTER:
								
				        ret = create_character_object();
                        UnityEngine.Application.LoadLevel("CharacterSceen");
				        break;
			        case (int)JGameScene.GAMESCENE_GAME_BUILDINGS:	// 最大的遊戲世界畫面
								
				        ret = create_game_buildings_object();
                        UnityEngine.Application.LoadLevel("BuildingsSceen");
				        break;

			        // No object is created here and ret stays false, so the scene id is not
			        // changed.
			        case (int)JGameScene.GAMESCENE_GAME_FIGHTING:	// 最大的遊戲對戰畫面

				        break;
                    default:
                        exit_game_app("未知的場景代碼 : " + scene_id);
                        break;
            }
            if (ret)
            {
                game_scene_id_ = scene_id;

                // Taken from the login connection the first time a scene is committed; later scene
                // changes keep it unless it is still 0.
                if (user_idx_ == 0)
                {
                    user_idx_ = myNet.LS.PLUniID;
                }
                    
                if (UnityEngine.Debug.isDebugBuild)
                    UnityEngine.Debug.Log("user_idx_:" + user_idx_);
            }

            return ret;
        }

///////////////////////////////////////////////////////////////////////
        // Retrieve the base reason -------
        public void GetBaseReason()
        {
		    // ++++++++++++++++++++
		    // 判斷玩家目前的狀態
		    if (myNet.LS.NowReason != -1)
		    {	
			    // A login-connection reason is copied to Login for next_logic to log; reason 0
			    // instead clears it there and moves to the Character scene.
			    Login.now_reason = myNet.LS.NowReason;			
			    Login.now_reason1 = myNet.LS.NowReason1;			

			    if (myNet.LS.NowReason == 0)
			    {
				    Login.now_reason = -1;	

				    if (UnityEngine.Debug.isDebugBuild)
						    UnityEngine.Debug.Log("Login-" + "正常登入");

				    next_scene((int)JGameScene.GAMESCENE_CHAEACTER);
                }

			    // Reset to -1 so the same reason is applied only once.
			    myNet.LS.NowReason = -1;			
			    myNet.LS.NowReason1 = -1;			
		    }
            
            if (myNet.CS.NowReason != -1)
            {
			    // Character-connection reasons are only handed to Character.next_logic, which logs
			    // them.
			    Character.now_reason = myNet.CS.NowReason;			
			    Character.now_reason1 = myNet.CS.NowReason1;			

			    myNet.CS.NowReason = -1;			
			    myNet.CS.NowReason1 = -1;			
            }

		    if (myNet.GS.NowReason != -1)
		    {	
			    Buildings.now_reason = myNet.GS.NowReason;			
			    Buildings.now_reason1 = myNet.GS.NowReason1;
			

			    // A login-kind reason 1 from the game server moves to the Buildings scene; other
			    // GS reasons only reach Buildings.now_reason.
			    if (myNet.GS.NowReasonKind==(byte)REASON_KIND.REASON_KIND_LOGIN && myNet.GS.NowReason == 1) {
					    Login.now_reason = -1;	

					    if (UnityEngine.Debug.isDebugBuild)
							    UnityEngine.Debug.Log("Login Game Buildings -" + "正常登入");

					    next_scene((int)JGameScene.GAMESCENE_GAME_BUILDINGS);
			    }

			    myNet.GS.NowReason = -1;			
			    myNet.GS.NowReason1 = -1;			
		    }
        }

        public int get_current_scene()
        {
            if (UnityEngine.Debug.isDebugBuild)
                UnityEngine.Debug.Log(" get_current_scene ~ game_scene_id_ : " + game_scene_id_);
            return game_scene_id_;
        }

 		// 建立對應的畫面區分class
 		public bool create_logo_object()
        {
            Logo.init();
			
			return true;
        }
         
        public bool create_login_object()
        {
            Login.init();
            return true;
        }
        
        
        /// <summary>
        /// Reuses the Character object made at construction; init resets its PlayerPrefs data and
        /// flags each time the scene is entered.
        /// </summary>
        public bool create_character_object()
        {
			Character.init();

            myNet.CS.m_Connect.WriteLog(" create_character_object");
			
			return true;
		}

        public bool create_game_buildings_object()
        {
			Buildings.init();

            myNet.GS.m_Connect.WriteLog(" create_game_buildings_object");

			return true;
		}
    }
}
