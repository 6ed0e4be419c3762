/*
 * Packs the login request, unpacks the login reply and its server records, and drives the login
 * steps of the connection to the login server. LSRunLoop is called repeatedly and, after the base
 * RunLoop, looks only at the head of ProceBufferQueueList. A connect notice makes it build a
 * request with LS_LB_CHK_USER_S2Byte, send it, and move m_State to the permission state. The
 * check-user reply is unpacked with LS_LB_CHK_USER_R2Struct, and each 69-byte server record after
 * it with CS_LIST_DATA2Struct. The outcome is left in m_State, NowReason, NowReason1 and the RLS_
 * fields for later steps to read.
 */
using System;
using UnityEngine;

namespace NetCtrlBase
{
    public class NetCtrlLS : NetCtrl
    {
        /// <summary>
        /// Tags this controller with the name "LS" through the base class field m_Name.
        /// </summary>
        public NetCtrlLS()
        {
            m_Name = "LS";
        }

        /// <summary>
        /// Builds the fixed request body: account at bytes 0-35 and password at 36-71, both UTF-16
        /// little-endian, then the platform code at 72-75. Each string must encode to at most 36
        /// bytes, that is 18 characters; a shorter one leaves the rest of its slot zero.
        /// </summary>
        public byte[] LS_LB_CHK_USER_S2Byte(LS_LB_CHK_USER_S structdata)
        {
            byte[] temp;
            // 36 * 2 + 4 = 76, the same length LSRunLoop passes to SendData.
            byte[] ByteData = new byte[36 * 2 + sizeof(UInt32)];
            int pdataoffset = 0;

            for (int i = 0; i < ByteData.Length; i++)
                ByteData[i] = 0;

            //字串到BYTE[]
            temp = System.Text.Encoding.Unicode.GetBytes(structdata.CardName);
            System.Array.Copy(temp, 0, ByteData, pdataoffset, temp.Length);
            // The offset moves by the full slot width, not by temp.Length, so the password always
            // starts at byte 36 whatever the account's length.
            pdataoffset += 36;

            temp = System.Text.Encoding.Unicode.GetBytes(structdata.Password);
            System.Array.Copy(temp, 0, ByteData, pdataoffset, temp.Length);
            pdataoffset += 36;

            //UINT32到BYTE[]
            temp = System.BitConverter.GetBytes(structdata.PlatForm);
            // BitConverter writes in the machine's byte order.
            System.Array.Copy(temp, 0, ByteData, pdataoffset, temp.Length);
            pdataoffset += sizeof(System.UInt32);

            return ByteData;
        }

        /// <summary>
        /// Unpacks the 81-byte head of the check-user reply: State at 0, LoginKey at 4, PLUniID at
        /// 8, a 34-character UTF-16 GUIDString at 12-79 and the server count nCSrvs at 80. Every
        /// field goes through the front of one scratch buffer, cleared first so that bytes of an
        /// earlier field never reach a later decode.
        /// </summary>
        public LS_LB_CHK_USER_R LS_LB_CHK_USER_R2Struct(byte[] pdata)
        {
            LS_LB_CHK_USER_R newdata = new LS_LB_CHK_USER_R();
            int pdataOffset = 0;
            // 2 * 36 + 9 = 81 bytes, the length of the whole reply head, so any one field fits.
            byte[] BytetoStruct = new byte[sizeof(char) * 36 + 9];

            //byte-》int  intbyte  offset 改int起始位置
            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(int));
            newdata.State = System.BitConverter.ToInt32(BytetoStruct, 0);
            pdataOffset += sizeof(int);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(int));
            newdata.LoginKey = System.BitConverter.ToInt32(BytetoStruct, 0);
            pdataOffset += sizeof(int);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(UInt32));
            newdata.PLUniID = System.BitConverter.ToUInt32(BytetoStruct, 0);
            pdataOffset += sizeof(UInt32);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(char) * 34);  
            // GetString decodes all 81 scratch bytes; cutting at the first '\0' drops the zero
            // padding, so a 12-character GUID yields just those 12 characters.
            newdata.GUIDString = System.Text.Encoding.Unicode.GetString(BytetoStruct).Split('\0')[0].ToString();
            pdataOffset += sizeof(char) * 34;

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(byte));
            // The count is a single byte, so at most 255 server records can follow.
            newdata.nCSrvs = BytetoStruct[0];
            pdataOffset += sizeof(byte);

            return newdata;
        }

        /// <summary>
        /// Unpacks one server record: IsFull at 0, nUsersIn at 1-2, a 16-character UTF-16 SrvIP at
        /// 3-34, SrvPORT at 35-36 and a 16-character SrvNAME at 37-68. 1 + 2 + 32 + 2 + 32 = 69,
        /// the step LSRunLoop uses between records.
        /// </summary>
        public CS_LIST_DATA CS_LIST_DATA2Struct(byte[] pdata)
        {
            CS_LIST_DATA newdata = new CS_LIST_DATA();
            int pdataOffset = 0;
            byte[] BytetoStruct = new byte[69];

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(byte));
            newdata.IsFull = BytetoStruct[0];
            pdataOffset += sizeof(byte);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(ushort));
            newdata.nUsersIn = System.BitConverter.ToUInt16(BytetoStruct, 0);
            pdataOffset += sizeof(ushort);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(char) * 16);
            newdata.SrvIP = System.Text.Encoding.Unicode.GetString(BytetoStruct).Split('\0')[0].ToString();
            pdataOffset += sizeof(char) * 16;

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(ushort));
            newdata.SrvPORT = System.BitConverter.ToUInt16(BytetoStruct, 0);
            pdataOffset += sizeof(ushort);

            for (int i = 0; i < BytetoStruct.Length; i++)
                BytetoStruct[i] = 0;

            System.Array.Copy(pdata, pdataOffset, BytetoStruct, 0, sizeof(char) * 16);  
            newdata.SrvNAME = System.Text.Encoding.Unicode.GetString(BytetoStruct).Split('\0')[0].ToString();
            pdataOffset += sizeof(char) * 16;

            return newdata;
        }

        /// <summary>
        /// Returns 0 when the base RunLoop returns 0 and 1 otherwise. Each call handles at most the
        /// head entry of ProceBufferQueueList, and removes it only when its command ID has a case
        /// below.
        /// </summary>
        public byte LSRunLoop()
        {
            if (RunLoop() == 0)
                return 0;

            if (ProceBufferQueueList.Count > 0)
            {
                m_Connect.WriteLog("LSRunLoop - Test ProceBufferQueueList.Count : " + ProceBufferQueueList.Count);
                if (ProceBufferQueueList[0].CommendType == NetCtrl.PRO_QUEUE_TYPE_PROCE)
                {
                    switch (ProceBufferQueueList[0].CommendID)
                    {
                        // ...assume what connected..set login state...get data...
                        case (ushort)CsConnect.SystemMsg.S2C_NET_CONNECTED:
                            // The state check sends the request once: a further connect notice
                            // while already in the permission state is removed without sending
                            // again.
                            if (m_State != (uint)NC_STATE.NC_STATE_PERMISIION)
                            {
                                //發送帳密
                                LS_LB_CHK_USER_S LS_LB_CHK_USER;
                                LS_LB_CHK_USER.CardName = m_Account;
                                LS_LB_CHK_USER.Password = m_Password;

                                // Platform codes sent: 3 for web players, 1 for iPhone, 2 for
                                // Android, 4 for desktop players and editors, 19 for anything
                                // else.
                                if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
                                    LS_LB_CHK_USER.PlatForm = 3;
                                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                                    LS_LB_CHK_USER.PlatForm = 1;
                                else if (Application.platform == RuntimePlatform.Android)
                                    LS_LB_CHK_USER.PlatForm = 2;
                                else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXDashboardPlayer
                                    || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor
                                    || Application.platform == RuntimePlatform.WindowsEditor)
                                    LS_LB_CHK_USER.PlatForm = 4;
                                else
                                    LS_LB_CHK_USER.PlatForm = 19;

                                byte[] senddata = LS_LB_CHK_USER_S2Byte(LS_LB_CHK_USER);
                                m_Connect.SendData((ushort)CsConnect.LoginMsg.C2S_LB_CHK_USER_REQ, senddata, 76);

                                m_State = (uint)NC_STATE.NC_STATE_PERMISIION;
                            }

                            m_Connect.WriteLog("@DIY - LSRunLoop() - S2C_SCID_LOGIN_PERMISSION ");
                            ProceBufferQueueList.RemoveAt(0);
                            break;

                        default:
                            break;
                    }

                }
                else
                {
                    LS_LB_CHK_USER_R LS_LB_CHK_USER_RWS;
                    switch (ProceBufferQueueList[0].CommendID)
                    {
                        case (ushort)CsConnect.LoginMsg.LS_LB_CHK_USER:


                            LS_LB_CHK_USER_RWS = LS_LB_CHK_USER_R2Struct(ProceBufferQueueList[0].pData);
                            string LSstrData = "LS_LB_CHK_USER - State : " + LS_LB_CHK_USER_RWS.State +
                                           ",PLUniID:" + LS_LB_CHK_USER_RWS.PLUniID +
                                           ",nCSrvs:" + LS_LB_CHK_USER_RWS.nCSrvs + " ,GUIDString: " + LS_LB_CHK_USER_RWS.GUIDString;

                            m_Connect.WriteLog(LSstrData);
                            // PLUniID and the login key are kept before State is checked, so they
                            // are stored even for a failed login.
                            PLUniID = LS_LB_CHK_USER_RWS.PLUniID;
                            LoginSrvKey = (uint)LS_LB_CHK_USER_RWS.LoginKey;

                            if (LS_LB_CHK_USER_RWS.nCSrvs > 0)
                            {
                                CS_LIST_DATA csl;
                                byte[] LSpData = ProceBufferQueueList[0].pData;
                                // Records start right after the 81-byte reply head; record i sits
                                // at 81 + 69 * i.
                                for (uint i = 0; i < LS_LB_CHK_USER_RWS.nCSrvs; i++)
                                {
                                    // Record i ends at 81 + 69 * (i + 1), so two records need at
                                    // least 219 bytes; the sum is taken in long so it cannot wrap.
                                    // A null or shorter payload is logged and the loop keeps what
                                    // it already read.
                                    if (LSpData == null || 81L + 69L * ((long)i + 1) > LSpData.Length)
                                    {
                                        m_Connect.WriteLog("LS_LB_CHK_USER - server list shorter than nCSrvs : " + LS_LB_CHK_USER_RWS.nCSrvs);
                                        break;
                                    }

                                    csl = CS_LIST_DATA2Struct(m_Connect.BufferDataToByte(ProceBufferQueueList[0].pData, 81 + 69 * i));
                                    string strData = "AS_LIST_DATA - IsFull: " + csl.IsFull + " ,nUsersIn:" + csl.nUsersIn + ",SrvIP:" + csl.SrvIP + ",SrvPORT:" + csl.SrvPORT + ",SrvNAME: " + csl.SrvNAME;
                                    m_Connect.WriteLog(strData);
                                    //--------Detect Re-Login-------------
                                    if ((LS_LB_CHK_USER_RWS.State == (int)CsConnect.NetState.NET_STATE_OK) && (csl.IsFull == (int)CsConnect.NetState.NET_STATE_OK))
                                    {
                                        RLS_IP = csl.SrvIP;
                                        RLS_Port = csl.SrvPORT;
                                        RLS_Name = csl.SrvNAME;
                                        RLS_Use = 1;

                                        m_Connect.WriteLog("Re Login CS Server ");

                                        m_State = (uint)NC_STATE.NC_STATE_RELOGIN;
                                    }
                                }
                            }

                            NowReason = LS_LB_CHK_USER_RWS.State;
                            // NowReason1 stays -1 except for the NET_DEF_ERROR state, which maps
                            // to NET_STATE_LOGIN_REPLACE_ITEM.
                            NowReason1 = -1;
                            if (LS_LB_CHK_USER_RWS.State != (int)CsConnect.NetState.NET_STATE_OK)
                            {
                                m_Connect.WriteLog("*LogIn Error - LS_LB_Message.LS_LB_CHK_USER - State : " + LS_LB_CHK_USER_RWS.State);
                                // Only a non-OK State reaches here, and a server is chosen only on
                                // OK, so NET_ERROR and RELOGIN never both come from one reply.
                                m_State = (uint)NC_STATE.NC_STATE_NET_ERROR;
                                if (NowReason == (int)CsConnect.NetState.NET_DEF_ERROR)                              
                                {
                                    NowReason1 = (int)CsConnect.NetState.NET_STATE_LOGIN_REPLACE_ITEM;                                   
                                }                                
                            }
                            ProceBufferQueueList.RemoveAt(0);
                            break;

                    }// switch  (ProceBufferQueueList[0].CommendID)
                }// if (ProceBufferQueueList[0].CommendType == PRO_QUEUE_TYPE_PROCE)                
            }	             

            return 1;
        }


    }
}
