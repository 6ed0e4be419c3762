/*
 * Holds one server connection and its login state. LogIn clears the stored server details, opens
 * the socket through NetBase.Connector and queues a local login-permission entry. RunLoop is then
 * called repeatedly and handles at most one buffered incoming message per call: it answers
 * keepalives itself, closes on logout, and appends login permissions and all type 2 messages to
 * ProceBufferQueueList for a consumer to dispatch. The Struct2Byte and 2Struct helpers convert the
 * login structures to and from fixed-size byte layouts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NetBase;
using UnityEngine; // Only use Application

namespace NetCtrlBase
{
    public class NetCtrl
    {
        //////////////////////////////////
        // open private
        protected string m_Account;
        protected string m_Password;  
        /// <summary>
        /// Starts at S_STATE_INIT; RunLoop does nothing while the state is INIT or CUTCONNECT.
        /// </summary>
        public uint m_State;			// 當前的狀態
        private byte m_NowReasonKind;    // Login Base
        private int m_NowReason;		// 最近的訊息原因
        private int m_NowReason1;		// 最近的訊息原因

        private byte m_RLS_Use;         //  本次連線使用，作為日後做為參考
        private UInt16 m_RLS_ID;        //  本次連線的帳號ID
        private string m_RLS_IP;        //  本次連線的IP
        private UInt16 m_RLS_Port;      //  本次連線的Port
        private string m_RLS_Name;      //  本次連線的伺服器名稱

        private uint m_PLUniID;         //  唯一識別碼;
        private uint m_PJoinPlatform;   //  由前端負責人指派，目前均為0，若是外部平台則從101開始累計。 ref.Table.PlatformInfo
        private uint m_LoginSrvKey;     //  後續所有訃息接需判斷此四項是否正確

        public NetBase.Connector m_Connect = new NetBase.Connector();

        /// <summary>
        /// LogIn and RunLoop append entries at the end; nothing in this class removes them.
        /// </summary>
        public System.Collections.Generic.List<CtrlBuffer> ProceBufferQueueList = new System.Collections.Generic.List<CtrlBuffer>();

        public string m_Name = "Test";			

        // CommendType of a queued system command (type 1), such as the login permission (ID 3) that LogIn queues
        public const byte PRO_QUEUE_TYPE_PROCE = 1;

        public NetCtrl()
    	{
		    m_State = NetCtrlDEFINE.S_STATE_INIT;
		    m_RLS_Use = 0;
		    m_RLS_ID = 0;
		    m_RLS_IP = string.Empty;
		    m_RLS_Port = 0;
		    m_RLS_Name = string.Empty;
     
		    m_PLUniID = 0;
		    m_PJoinPlatform = 0;
		    m_LoginSrvKey = 0;
			
    		m_Account = string.Empty;
		    m_Password = string.Empty;
		

		    m_NowReason = -1;
    	}

        public byte RLS_Use
        {
            get { return m_RLS_Use; }
            set{ m_RLS_Use = value;}
        }
        public UInt16 RLS_ID
        {
            get { return m_RLS_ID; }
            set { m_RLS_ID= value; }
        }
        public string RLS_IP
        {
            get { return m_RLS_IP; }
            set { m_RLS_IP= value; }
        }

        public UInt16 RLS_Port
        {
            get { return m_RLS_Port; }
            set { m_RLS_Port= value; }
        }

        public string RLS_Name
        {
            get { return m_RLS_Name; }
            set { m_RLS_Name= value; }
        }

        public uint PLUniID
        {
            get { return m_PLUniID; }
            set { m_PLUniID= value; }
        }
        public uint PJoinPlatform
        {
            get { return m_PJoinPlatform; }
            set { m_PJoinPlatform= value; }
        }
        public uint LoginSrvKey
        {
            get { return m_LoginSrvKey; }
            set { m_LoginSrvKey= value; }
        }
        // NowReasonKind & NowReason to Base
        public byte NowReasonKind
        {
            get { return m_NowReasonKind; }
            set { m_NowReasonKind = value; }
        }

        public int NowReason
        {
            get { return m_NowReason; }
            set { m_NowReason= value; }
        }
        public int NowReason1
        {
            get { return m_NowReason1; }
            set { m_NowReason1= value; }
        }

        // -------------------------- 網路命令區 --------------------------

        //---------- 損就Login部份的網路命令(SysCommandLoginStruct) ----------

        // 損就登入資料的位元據
        public byte[] SysCommandLoginStruct2Byte(SysCommandLoginStruct structdata)
        {
            byte[] ret;
            // Fixed 64-byte layout: the account as UTF-16 in bytes 0 to 31 and the password in
            // bytes 32 to 63. Longer text is cut at 32 bytes (16 chars) and shorter text is
            // zero-padded; for example "abc" fills 6 bytes and leaves 26 zeros.
            byte[] btmp = new byte[64];
        
            // 索引用
            int ndx = 0;

            //初始化
            for (int i = 0; i < btmp.Length; i++)
            {
                btmp[i] = 0;
            }

            ret = System.Text.Encoding.Unicode.GetBytes(structdata.m_szAccount);
            Array.Copy(ret, 0, btmp, ndx, Math.Min(ret.Length, 32));
            ndx += 32;

            ret = System.Text.Encoding.Unicode.GetBytes(structdata.m_szPassword);
            Array.Copy(ret, 0, btmp, ndx, Math.Min(ret.Length, 32));
            ndx += 32;

            return btmp;
        }

        // 登入權限結果的部份
        public byte[] SysCommandLoginPermissionStruct2Byte(SysCommandLoginPermissionStruct structdata)
        {
            byte[] ret;
            // 8 bytes: the error code at 0 and the index at 4, each in the machine byte order
            // BitConverter uses.
            byte[] btmp = new byte[8];
        
            // 索引用
            int ndx = 0;

            //初始化
            for (int i = 0; i < btmp.Length; i++)
            {
                btmp[i] = 0;
            }

            ret = System.BitConverter.GetBytes(structdata.m_iErrorCode);
            Array.Copy(ret, 0, btmp, ndx, ret.Length);
            ndx += 4;

            ret = System.BitConverter.GetBytes(structdata.m_uiIndex);
            Array.Copy(ret, 0, btmp, ndx, ret.Length);
            ndx += 4;

            return btmp;
        }

        // 將byte[]轉成類別包結構
        public SysCommandLoginPermissionStruct SysCommandLoginPermissionStruct2Struct(byte[] pdata)
        {
            SysCommandLoginPermissionStruct ret;

            // 索引用
            ret = new SysCommandLoginPermissionStruct();
            int ndx = 0;
            // Reverses the layout above by reading two 4-byte unsigned values from offsets 0 and
            // 4; a pdata shorter than 8 bytes makes Array.Copy throw.
            byte[] btmp = new byte[8];

            for (int i = 0; i < btmp.Length; i++)
            {
                btmp[i] = 0;
            }

            Array.Copy(pdata, ndx, btmp, 0, 4);
            ret.m_iErrorCode = System.BitConverter.ToUInt32(btmp,0);
            ndx += 4;

            for (int i = 0; i < btmp.Length; i++)
            {
                btmp[i] = 0;
            }

            Array.Copy(pdata, ndx, btmp, 0, 4);
            ret.m_uiIndex = System.BitConverter.ToUInt32(btmp,0);
            ndx += 4;
            
            return ret;
        }

        // ---------- 相關工具 ----------

        // 取得移動後的byte[]資料
        public static byte[] GetMoveBufferData(byte[] pdata, int movelen, int datalen)
        {
	        // 看要取出的訊息內需求，例如取資料時，會由目前的區域位置往前推移
	        // 再將需求的資料給抓出來
    	    byte[] ret = new byte[datalen];

            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = 0;
            }

            // Returns datalen bytes starting at movelen; for example, movelen 4 and datalen 6 on a
            // 10-byte array give bytes 4 to 9. A range past the end of pdata throws.
            Array.Copy(pdata, movelen, ret, 0, datalen);

            return ret;
        }
 
        // ---------------------------------
        public void KeyAccountPw(string account, string password)
        {
            // Only stores the credentials; nothing in this class sends them.
            m_Account = account;
            m_Password = password;
        }

        public byte Connect(string str_ip, int port)
        {
            // Any exception from the connector is swallowed and reported as 0; 1 means Connect
            // returned normally.
            try
            {
                m_Connect.Connect(str_ip,port);
                return 1;
            }
            catch
            {
                return 0;
            }
        }

        public void CloseConnect()
        {
            m_Connect.CloseConnect();
        }

        public byte LogIn(string str_ip, int port)
        {
            byte success = 0;

            // Server details from a previous login are cleared before connecting.
            m_RLS_Use = 0;
            m_RLS_ID = 0;
            m_RLS_IP = "";
            m_RLS_Port = 0;
            m_RLS_Name = "";

            m_State = NetCtrlDEFINE.S_STATE_INIT;
            success = Connect(str_ip,port);
            // On failure m_State stays INIT, so RunLoop keeps returning 0.
            if (success == 0)
                return success;

            m_State = NetCtrlDEFINE.S_STATE_CONNECT;
            m_Connect.WriteLog("LogIn ~ Isok :" + success);

            SysCommandLoginPermissionStruct tmpcmdlogin;
            // Queues a local login-permission entry with error code 1 and index 0 as a type 1
            // (PRO_QUEUE_TYPE_PROCE) command; the struct is serialized twice, once for its 8-byte
            // length and once for the data.
            tmpcmdlogin.m_iErrorCode = 1;
            tmpcmdlogin.m_uiIndex = 0;
            CtrlBuffer tmpCtrlBuffer = new CtrlBuffer(PRO_QUEUE_TYPE_PROCE, (ushort)SystemCommandID.S2C_SCID_LOGIN_PERMISSION, (ushort)SysCommandLoginPermissionStruct2Byte(tmpcmdlogin).Length,  SysCommandLoginPermissionStruct2Byte(tmpcmdlogin));
            ProceBufferQueueList.Add(tmpCtrlBuffer);
            
            return success;
        }

        public byte LogIn(string str_ip, int port,string LogFilse)
        {
            //由外部輸入時，停用LOG功能，但留下可以從內部修改檔案位置及啟動功能。
            LogFilse = string.Empty;
            // The parameter is overwritten just above, so this branch is skipped and no log file
            // is created from this path.
            if (LogFilse != string.Empty)
            {
                m_Connect.CreateLog(UnityEngine.Application.dataPath, LogFilse);
            }
            return LogIn(str_ip,port);
        }
        //--------------------------processData
        // 處理Buffer命令判斷為何
        public byte RunLoop()
        {
            // Idle until LogIn succeeds, and idle again after a server logout sets CUTCONNECT.
            if (m_State == NetCtrlDEFINE.S_STATE_INIT || m_State == NetCtrlDEFINE.S_STATE_CUTCONNECT)
            {
                return 0;
            }

            // 將data分析        
            m_Connect.RunAnalyzePacketData();

            // Only message 0 is examined on each call, so a burst of messages takes one call per
            // message.
            if (m_Connect.IsMessageBuffer() > 0)
            {
                // 指令是 SYS level 時
                if (m_Connect.GetMessageBufferCommandType(0) == 1)
                {
                    switch (m_Connect.GetMessageBufferCommandID(0))
                    {
                        case (int)SystemCommandID.S2C_SCID_KEEPALIVE:
                            m_Connect.WriteLog("SysCommandID : S2C_SCID_KEEPALIVE  return   C2S_SCID_KEEPALIVE_ACK ");
                            // Keepalives are answered here and never reach the queue.
                            m_Connect.SendSysData((int)SystemCommandID.C2S_SCID_KEEPALIVE_ACK);
                            break;
                        case (int)SystemCommandID.S2C_SCID_LOGIN_PERMISSION:	    // 允許登入                       
                            CtrlBuffer tmpCtrlBuffer = new CtrlBuffer(m_Connect.GetMessageBufferCommandType(0),m_Connect.GetMessageBufferCommandID(0), m_Connect.GetMessageBufferDataSize(0),m_Connect.GetMessageBufferData(0));
                            ProceBufferQueueList.Add(tmpCtrlBuffer);
                            m_Connect.WriteLog("SysCommandID : S2C_SCID_LOGIN_PERMISSION :  允許登入回傳  ");
                            break;
                        case (int)SystemCommandID.S2C_SCID_LOGOUT:				// 登出	
                            // After this, m_State is CUTCONNECT and later RunLoop calls return 0
                            // at once.
                            m_Connect.CloseConnect();
				            m_State = NetCtrlDEFINE.S_STATE_CUTCONNECT;
                            m_Connect.WriteLog("SysCommandID : S2C_SCID_LOGOUT :  允許登出 ");
                            break;
                        default:
				            m_Connect.WriteLog("*SysCommand ID is not validable. - SysCommandID : " + m_Connect.GetMessageBufferCommandID(0));
                            break;
                    }
                }
                else if (m_Connect.GetMessageBufferCommandType(0) == 2) 
                {
			        // Every type 2 ID takes the default branch and is queued as it is.
			        switch (m_Connect.GetMessageBufferCommandID(0)) 
                    {
			            default:
                            CtrlBuffer tmpCtrlBuffer = new CtrlBuffer(m_Connect.GetMessageBufferCommandType(0), m_Connect.GetMessageBufferCommandID(0), m_Connect.GetMessageBufferDataSize(0),m_Connect.GetMessageBufferData(0));
                            ProceBufferQueueList.Add(tmpCtrlBuffer);
			                break;
                    }
                } 
                else 
                {
			        m_Connect.WriteLog("***not good CommandType : " + m_Connect.GetMessageBufferCommandType(0));
		        }

		        // The message is removed whatever its type, including unknown types that were only
		        // logged.
		        m_Connect.DeleteMessageBuffer(0);
            }

            return 1;
        }

        //-------------------- 結束的地方，應至開始的地方做init的動作 ------------

        // 釋放物件資料
        public void ReleaseNet()
        {
        }

        // 正常登出的功能
        public void LogOut()
        {
	        // Sends a logout only if connected and marks the state FAIL; RunLoop keeps polling in
	        // that state, so the server's S2C_SCID_LOGOUT can still close the connection.
	        if (m_Connect.IsConnect) 
            {
		        m_Connect.SendSysData((int)SystemCommandID.C2S_SCID_LOGOUT);
		        m_State = NetCtrlDEFINE.S_STATE_FAIL;		// 等待連線中斷
	        }
        }
    }
}
