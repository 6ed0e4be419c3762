/*
 * Drives a chained login through three links: login server (LS), character server (CS) and game
 * server (GS). Each RunLoop call advances m_State by one step of its switch and then runs each
 * link's own loop. It hands the connection on when a link sets RLS_Use to 1 or reports a login
 * reason of 1. m_Player.State mirrors the progress for the game, and a cut on any link leads
 * through steps 6 and 7 to closing all three. InitLoginServerList sets the IP that step 1 connects
 * to.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;

namespace NetCtrlBase
{
    public class NetCtrlAll
    {
        /// <summary>
        /// The overall step, 0 to 7 as noted on the cases; GNET_STATE_RELEASE has no case, so after
        /// closing the switch does nothing while the link loops still run each call.
        /// </summary>
        public uint m_State;
        
        /// <summary>
        /// Time.time in whole seconds at which the tick was last renewed in step 5.
        /// </summary>
        private uint m_tmLastTick ;
        private bool m_bSendTick;

        // Login Server IP + Port
        private String LogInIP;
        private int LogInPort;

        public NetCtrlLS LS = new NetCtrlLS();
        public NetCtrlCS CS = new NetCtrlCS();
        public NetCtrlGS GS = new NetCtrlGS();
	    public PLAYER m_Player = new PLAYER();

        /// <summary>
        /// Counts RunLoop calls.
        /// </summary>
        public int icnt;

        public NetCtrlAll()
        {
            m_State = 0;
            LogInIP = "127.0.0.1";
            LogInPort = 35163;
	    }

        public uint LastTick
        {
            get { return m_tmLastTick; }
            set { m_tmLastTick = value; }
        }

        public bool bSendTick
        {
            get { return m_bSendTick; }
            set { m_bSendTick = value; }
        }

		/// <summary>
		/// Backdates LastTick by 5 s, so in step 5 the first renewal comes about 5 s after enabling
		/// instead of 10: enabled at 100 s, LastTick is 95 and the renewal is at 105 s.
		/// </summary>
		public void SetTickEnable(bool bEnable)
		{
			bSendTick = bEnable;
            LastTick = (uint)(Time.time - 5.0f);
		}

        /// <summary>
        /// Returns false whatever it is given; no socket is opened.
        /// </summary>
        public bool RunWebSocket(string strip, int iport)
        {
            return false;
        }


        /// <returns>현재는 아무값이나 돌려준다.</returns> 
        public int InitLocalUserList( string filesname)
        {
            return 0;
        }

        /// <summary>
        /// LoginServer의 IP를 파일에서 읽어 설정합니다.
        /// </summary>
        /// <param name="filesname">파일명</param>
        public void InitLoginServerList(string filesname)
        {
            char[] tok = {'.'};

            if (Debug.isDebugBuild)
                Debug.Log(filesname);
            // Local Just Test
            LogInIP = "127.0.0.1";

            TextAsset serverList = Resources.Load(filesname, typeof(TextAsset)) as TextAsset;

			if(serverList)
			{
                if (Debug.isDebugBuild)
                    Debug.Log("InitLoginServerList : TextAsset: " + serverList);
				string[] fileline = serverList.text.Split('\n');
				string   line;

				for(int i =0; i < fileline.Length; i++)
				{
					// Drops the carriage return of CRLF lines; empty lines and lines starting with
					// '/' are skipped.
					line = fileline[i].TrimEnd('\r');
					if(line.Length > 0 && line[0] != '/')
					{
                        string[] octets;

                        octets = line.Split (tok);

                        // Only the count of dot-separated parts is checked, and four parts make
                        // the line LogInIP. The first line not skipped ends the search whether
                        // taken or not, so later lines are never used.
                        if(octets.Length == 4 )
                        {
                            if (Debug.isDebugBuild)
                                Debug.Log("InitLoginServerList : s1: " + line);
                            LogInIP = line;
                            
                        }
                        else
                        {
                            if (Debug.isDebugBuild)
                                Debug.Log("IP Error : " + line);
                        }
						break;
					}
				}

			}
			else
			{
				if (Debug.isDebugBuild)
					Debug.Log("*error - InitLoginServerList(  " + filesname + " )  The source file does not exist.");
			}

            if (Debug.isDebugBuild)
                Debug.Log("InitLoginServerList : IP: " + LogInIP);

            return ;
        }

        /// <returns>현재는 아무값이나 돌려준다.</returns> 
        public int InitArgvData( string[] argvString )
        {
            return 0;
        }


        /// <summary>
        ///Socket Address를 문자열 Format에 알맞게 바꾸어 줍니다.
        /// </summary>
        public string CalcIPAdr(uint IPAdr) // LOG In Server IP
		{
			byte b0, b1, b2, b3;
			string Result = "";

			b0 = (byte)(IPAdr & 0x00FF);				// 1.2.3.0
			b1 = (byte)((IPAdr & 0xFF00) >> 8);
			b2 = (byte)((IPAdr & 0xFF0000) >> 16);
			b3 = (byte)((IPAdr & 0xFF000000) >> 24);

			Result =  b3 + "." + b2 + "." + b1 + "." + b0;

			return Result ;
		}


        /// <summary>
        ///고객이 입력한 Account와 Password를 설정합니다.
        /// </summary>
        public void KeyAccountPwLS(string account, string password)
        {
            // The same account and password go to all three links.
            LS.KeyAccountPw(account, password);
            CS.KeyAccountPw(account, password);
            GS.KeyAccountPw(account, password);
        }


        /// <summary>
        ///모든 서버와의 연결을 종료합니다.
        /// </summary>
        public void CloseAllConnect()
        {
            // Uses each link's LogOut; step 7 uses CloseConnect instead.
            LS.LogOut();
            CS.LogOut();
            GS.LogOut();
        }

        /// <summary>
        ///LS,CS,GS서버들과의 연결을 유지 가능한 상태로 만듭니다.
        /// </summary>
        public void RunLoop()
        {
			icnt ++;

			switch(m_State){
            // Step 0 puts all three links at S_STATE_INIT and gives each the same connection key
            // before step 1 opens LS.
            case NetCtrlDEFINE.GNET_STATE_INIT:			// 0

                LS.m_State = NetCtrlDEFINE.S_STATE_INIT;
                CS.m_State = NetCtrlDEFINE.S_STATE_INIT;
                GS.m_State = NetCtrlDEFINE.S_STATE_INIT;

                m_State = NetCtrlDEFINE.GNET_STATE_SEND_LS_LOGIN; // 1

                LS.m_Connect.SetKey("YOUR_CONNECTION_KEY");
                CS.m_Connect.SetKey("YOUR_CONNECTION_KEY");
                GS.m_Connect.SetKey("YOUR_CONNECTION_KEY");
                if (Debug.isDebugBuild)
                    Debug.Log("LS,CS,GS ~ SetKey()");
                             
	            break;

		    case NetCtrlDEFINE.GNET_STATE_SEND_LS_LOGIN:	// 1

                // LS is opened only while at INIT. LogIn returning 1 marks it connected; any other
                // value cuts the whole login. At SUCC or FAIL this step waits for the LS.RLS_Use
                // hand-off after the switch.
                if(LS.m_State == NetCtrlDEFINE.S_STATE_INIT)
                {
					m_Player.State = NetCtrlDEFINE.PL_STATE_INIT ;
                    if (Debug.isDebugBuild)
                        Debug.Log("LS.LogIn :" + LogInIP  );
            
                    if (LS.LogIn(LogInIP, LogInPort, "LSLog.txt") == 1) 
                        LS.m_State = NetCtrlDEFINE.S_STATE_CONNECT;
                    else
                    {
                        m_State = NetCtrlDEFINE.GNET_STATE_CUTCONNECT ;
						m_Player.State = NetCtrlDEFINE.PL_STATE_CUTCONNECT ;
                    }
                }
                else if(LS.m_State == NetCtrlDEFINE.S_STATE_SUCC   
                     || LS.m_State == NetCtrlDEFINE.S_STATE_FAIL)   
                {
                }
                else if(LS.m_State== NetCtrlDEFINE.S_STATE_CUTCONNECT)   
                {
                    m_State = NetCtrlDEFINE.GNET_STATE_CUTCONNECT ;
					m_Player.State = NetCtrlDEFINE.PL_STATE_CUTCONNECT ;
                }
                break;

            case NetCtrlDEFINE.GNET_STATE_SEND_CS_LOGIN_SUCCQURY:	// 2
                if(CS.m_State == NetCtrlDEFINE.S_STATE_CUTCONNECT)   
                {
                    m_State = NetCtrlDEFINE.GNET_STATE_CUTCONNECT ;
					m_Player.State = NetCtrlDEFINE.PL_CHANNEL_SELECT_CONNECT ;
                }
                else if(CS.m_State == NetCtrlDEFINE.S_STATE_SUCC 
                     || CS.m_State == NetCtrlDEFINE.S_STATE_FAIL)
                {
                }
                else if(CS.m_State == NetCtrlDEFINE.S_STATE_OTHER_LOGIN)
                {
                    // LS is marked SUCC before LogOut so that this branch, seen again on later
                    // calls, logs it out only once.
                    if((LS.m_State != NetCtrlDEFINE.S_STATE_SUCC) && (LS.m_State != NetCtrlDEFINE.S_STATE_FAIL))
                    {
                        LS.m_State = NetCtrlDEFINE.S_STATE_SUCC;
                        // GSConnect-	After the login process
                        LS.LogOut();
                    }
                }
                break;

            // Step 4 does nothing; the CS.RLS_Use hand-off after the switch moves on to step 3.
            case NetCtrlDEFINE.GNET_STATE_SEND_CS_LOGIN: 	// 4
                {
                break;
                }

            case NetCtrlDEFINE.GNET_STATE_READY_GS_LOGIN:  	// 3
                // Step 3 waits on GS the way step 2 waits on CS, retiring CS when GS reports
                // OTHER_LOGIN; a cut on GS is reported as a failed building login.
                if(GS.m_State == NetCtrlDEFINE.S_STATE_CUTCONNECT)   
                {
                    m_State = NetCtrlDEFINE.GNET_STATE_CUTCONNECT ;
					m_Player.State = (uint)PL_STATE.PL_STATE_LOGIN_BUILDING_FAILED ;
                }
                else if(GS.m_State == NetCtrlDEFINE.S_STATE_SUCC 
                     || GS.m_State == NetCtrlDEFINE.S_STATE_FAIL)
                {
                }
                else if(GS.m_State == NetCtrlDEFINE.S_STATE_OTHER_LOGIN)
                {
                    if((CS.m_State != NetCtrlDEFINE.S_STATE_SUCC) && (CS.m_State != NetCtrlDEFINE.S_STATE_FAIL))
                    {
                        CS.m_State = NetCtrlDEFINE.S_STATE_SUCC;
                        // GSConnect-	After the login process
                        CS.LogOut();
                    }
                }
                break;


            case NetCtrlDEFINE.GNET_STATE_WAIT_LOGIN:		// 5
                
                // Only the tick time is renewed, every 10 s while ticks are on; nothing is sent
                // here.
                if (bSendTick == true && Time.time - m_tmLastTick >= 10.0f)
                {
                    m_tmLastTick = ( uint ) ( Time.time );
	            }
	            
				break;

            case NetCtrlDEFINE.GNET_STATE_CUTCONNECT:  // 6

           			// A cut takes two calls: step 6 moves to 7, then step 7 closes all three links
           			// and moves to RELEASE.
           			m_State = NetCtrlDEFINE.GNET_STATE_CLOSE_AP;
					if (Debug.isDebugBuild)
						Debug.Log("GNET_STATE_STOP_LOGIC" );
				break;

            case NetCtrlDEFINE.GNET_STATE_CLOSE_AP:  // 7

                       m_State = NetCtrlDEFINE.GNET_STATE_RELEASE;
					if (Debug.isDebugBuild)
						Debug.Log( "GNET_STATE_CLOSE_AP" );

				LS.CloseConnect();
				CS.CloseConnect();
				GS.CloseConnect();

				break;
        } //switch(m_state) {

		// The link loops run after the switch on every call, so a hand-off below can replace the
		// step set above within the same call.
		LS.LSRunLoop();
        // Setting RLS_Use to 2 makes this hand-off run once. CS takes the player ID and key from
        // LS and connects to the IP and port LS chose.
        if( LS.RLS_Use == 1)
		{
			LS.RLS_Use = 2;

			try
			{
			 	// The player state is set before CS.LogIn, so it reads success even if the connect
			 	// then throws.
			 	m_Player.State = NetCtrlDEFINE.PL_STATE_SUCC ;
	            m_Player.PLUniID       = LS.PLUniID ;
	            m_Player.LoginSrvKey   = LS.LoginSrvKey ;

	            CS.PLUniID     = LS.PLUniID;
	            CS.LoginSrvKey = LS.LoginSrvKey;
	            CS.LogIn(LS.RLS_IP, LS.RLS_Port, "CSLog.txt");


                if (Debug.isDebugBuild)
                    Debug.Log("*CS Socket Connecting Succend");

                CS.m_State = NetCtrlDEFINE.S_STATE_CONNECT;
                m_State = NetCtrlDEFINE.GNET_STATE_SEND_CS_LOGIN_SUCCQURY;
            }
            catch
            {

                if (Debug.isDebugBuild)
                    Debug.Log("*CS Socket Connecting fail");

                // A throw from CS.LogIn marks CS cut but still moves to step 2, where that cut
                // leads to step 6.
                CS.m_State = NetCtrlDEFINE.S_STATE_CUTCONNECT;
                m_State = NetCtrlDEFINE.GNET_STATE_SEND_CS_LOGIN_SUCCQURY;
            }
		}

		CS.CSRunLoop();

        // NowReason -1 means no reason is pending; a login reason of 1 from CS moves to step 4.
        if( CS.NowReason != -1 && CS.NowReasonKind == (byte)REASON_KIND.REASON_KIND_LOGIN && CS.NowReason == 1 )
		{
			m_Player.State = (uint)PL_STATE.PL_STATE_CS_CONNECTED ;
			m_State = NetCtrlDEFINE.GNET_STATE_SEND_CS_LOGIN ;
		}

        // The same once-only hand-off from CS to GS, with the key CS now holds.
        if( CS.RLS_Use == 1)
		{
			CS.RLS_Use = 2;

			try
			{
				m_Player.State = (uint)PL_STATE.PL_STATE_LOGIN_BUILDING ;
	            m_Player.LoginSrvKey = CS.LoginSrvKey ;

	            GS.PLUniID     = CS.PLUniID;
	            GS.LoginSrvKey = CS.LoginSrvKey;

				GS.LogIn(CS.RLS_IP, CS.RLS_Port, "GSLog.txt");



                if (Debug.isDebugBuild)
                    Debug.Log("*GS Socket Connecting Succend - IP:"+CS.RLS_IP+", PORT:"+CS.RLS_Port );
                GS.m_State = NetCtrlDEFINE.S_STATE_CONNECT;
                m_State = NetCtrlDEFINE.GNET_STATE_READY_GS_LOGIN;
            }
            catch
            {

                if (Debug.isDebugBuild)
                    Debug.Log("*GS Socket Connecting fail");

                // A throw from GS.LogIn marks GS cut, and step 3 then turns that into step 6.
                GS.m_State = NetCtrlDEFINE.S_STATE_CUTCONNECT;
                m_State = NetCtrlDEFINE.GNET_STATE_READY_GS_LOGIN;
            }
		}

		GS.GSRunLoop();

		// A login reason of 1 from GS ends the chain at step 5.
		if( GS.NowReason != -1 && GS.NowReasonKind == (byte)REASON_KIND.REASON_KIND_LOGIN && GS.NowReason == 1 )
		{
			m_Player.State = NetCtrlDEFINE.PL_GAME_ING_CONNECT ;
			m_State = NetCtrlDEFINE.GNET_STATE_WAIT_LOGIN ;
		}
    } 

	/// <summary>
	/// This and the two getters below return fixed values and read no state.
	/// </summary>
	public int GetGameMessageSize()
    {
        return 0 ;
    }
	
	public byte GetGameCommendType()
    {
        return 255 ;
    }
	
	public ushort GetGameCommendID()
    {
        return 0 ;
    }

} // public class NetCtrlAll {

}
