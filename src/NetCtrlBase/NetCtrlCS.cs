/*
 * Converts character-select server messages between C# structs and fixed-size byte layouts, and
 * runs the client's login step on that server. Encoders write each field at a fixed offset into a
 * zero-filled buffer: integers go through BitConverter in host byte order, and text is UTF-16
 * (Encoding.Unicode). Decoders first widen short input with PadToLength, so missing trailing bytes
 * read as zero or as empty text. CSRunLoop is called repeatedly. It lets the inherited RunLoop
 * run, then handles at most the head entry of ProceBufferQueueList. A login permission triggers
 * the user-check request, and the check and game-server query replies update m_State, the reason
 * fields and the next server's address.
 */
using UnityEngine;
using System.Text;
using System;

namespace NetCtrlBase {
/// <summary>
/// 캐릭터 선택 서버 핸들러로 데이터통신을 하는 클래스
/// </summary>
public class NetCtrlCS : NetCtrl {
    // 캐릭터 선택 서버
    public NetCtrlCS() {

        // Sets the inherited m_Name to "CS"; nothing else in this file reads it.
        m_Name = "CS";
    }

    /// <summary>
    /// Builds the 44-byte user-check request: LoginKey at offset 0, PLUniID at 4, and Account as
    /// UTF-16 from 8 to 44. CSRunLoop passes the same length 44 to SendData, so the two numbers
    /// must change together.
    /// </summary>
    public byte[] CS_LB_CHK_USER_S2Byte(CS_LB_CHK_USER_S structdata) {

        byte[] bArr;

        // 32 + 4 + 4 + 4 = 44, which leaves a 36-byte Account slot from offset 8, that is 18
        // UTF-16 code units. A longer Account would run past the buffer end, and Array.Copy
        // throws.
        byte[] bBuff = new byte[32 + 4 + 4 + 4];
        int idx = 0;

        // Bytes that no field writes, such as the tail of a short Account, stay zero, so the
        // Account text is followed by NUL bytes.
        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        bArr = BitConverter.GetBytes(structdata.LoginKey);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = BitConverter.GetBytes(structdata.PLUniID);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = System.Text.Encoding.Unicode.GetBytes(structdata.Account);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        // The Account slot spans 36 bytes whatever the string's length, so idx lands on 44, the
        // buffer's end.
        idx = idx + 32 + 4;

        return bBuff;
    }

    /// <summary>
    /// Decodes the 152-byte user-check reply. It holds State (int32) at 0, PLUniID (uint32) at 4
    /// and nPoints (int32) at 8, then three UTF-16 text fields: Account (36 bytes at 12), NickName
    /// (36 bytes at 48) and GUIDString (68 bytes at 84).
    /// </summary>
    public CS_LB_CHK_USER_R CS_LB_CHK_USER_R2Struct(byte[] pdata) {

        CS_LB_CHK_USER_R structdata;

        structdata = new CS_LB_CHK_USER_R();

        int idx = 0;
        byte[] bBuff = new byte[4 * 3 + 36 + 36 + 68];
        // A reply that is null or shorter than 152 bytes is copied into a zeroed 152-byte array,
        // so absent fields decode as 0 or empty text instead of Array.Copy throwing. Longer input
        // is used as is, and its extra bytes are ignored.
        pdata = PadToLength(pdata, bBuff.Length);

        // bBuff is cleared before each field because the text fields decode the whole 152-byte
        // buffer. The zeros after the copied slot guarantee a NUL, so bytes left by an earlier
        // field never join the string.
        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.State = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.PLUniID = BitConverter.ToUInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.nPoints = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 36);
        // GetString reads all of bBuff as UTF-16, and Split('\0') with element 0 keeps the text
        // before the first NUL. Example: bytes for "ab" followed by zeros give "ab". A slot filled
        // with 18 characters still ends at the zeroed tail.
        structdata.Account = System.Text.Encoding.Unicode.GetString(bBuff).Split('\0').GetValue(0).ToString();
        idx = idx + 36;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 36);
        structdata.NickName = System.Text.Encoding.Unicode.GetString(bBuff).Split('\0').GetValue(0).ToString();
        idx = idx + 36;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 68);
        structdata.GUIDString = System.Text.Encoding.Unicode.GetString(bBuff).Split('\0').GetValue(0).ToString();
        idx = idx + 68;

        return structdata;
    }

    /// <summary>
    /// Decodes the 24-byte character reply as six int32 values: State, CareerIdx, HeadIdx, BodyIdx,
    /// WeaponIdx and ShieldIdx, at offsets 0, 4, 8, 12, 16 and 20. Short input is zero-padded
    /// first.
    /// </summary>
    public static CS_LB_GET_CHARACTER_R CS_LB_GET_CHARACTER_R2Struct(byte[] pdata) {

        CS_LB_GET_CHARACTER_R structdata;

        structdata = new CS_LB_GET_CHARACTER_R();

        int idx = 0;
        byte[] bBuff = new byte[4 * 6];
        pdata = PadToLength(pdata, bBuff.Length);

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.State = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.CareerIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.HeadIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.BodyIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.WeaponIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.ShieldIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        return structdata;
    }

    /// <summary>
    /// Encodes the 20-byte character-setting request: the same five indices as the reply, CareerIdx
    /// through ShieldIdx at offsets 0 to 16, with no State field in front.
    /// </summary>
    public static byte[] CS_LB_SET_CHARACTER_S2Byte(CS_LB_SET_CHARACTER_S structdata) {

        byte[] bArr;

        byte[] bBuff = new byte[4 * 5];
        int idx = 0;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        bArr = BitConverter.GetBytes(structdata.CareerIdx);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = BitConverter.GetBytes(structdata.HeadIdx);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = BitConverter.GetBytes(structdata.BodyIdx);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = BitConverter.GetBytes(structdata.WeaponIdx);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        bArr = BitConverter.GetBytes(structdata.ShieldIdx);
        Array.Copy(bArr, 0, bBuff, idx, bArr.Length);
        idx = idx + 4;

        return bBuff;
    }

    /// <summary>
    /// Decodes with the same 24-byte layout as CS_LB_GET_CHARACTER_R2Struct: State first, then the
    /// five indices in the order the request uses.
    /// </summary>
    public static CS_LB_SET_CHARACTER_R CS_LB_SET_CHARACTER_R2Struct(byte[] pdata) {

        CS_LB_SET_CHARACTER_R structdata;

        structdata = new CS_LB_SET_CHARACTER_R();

        int idx = 0;
        byte[] bBuff = new byte[4 * 6];
        pdata = PadToLength(pdata, bBuff.Length);

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.State = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.CareerIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.HeadIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.BodyIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.WeaponIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.ShieldIdx = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        return structdata;
    }

    /// <summary>
    /// Reads only the 4-byte header of a system message: MsgType as int16 at 0 and MsgLen as int16
    /// at 2. Any bytes after offset 4 are not decoded here.
    /// </summary>
    public static CS_LB_POST_SYS_MSG_R CS_LB_POST_SYS_MSG_R2Struct(byte[] pdata) {

        CS_LB_POST_SYS_MSG_R structdata;

        structdata = new CS_LB_POST_SYS_MSG_R();

        int idx = 0;
        byte[] bBuff = new byte[8];
        // Padding is to 4 bytes, the header size, not to bBuff's 8. Each field copies 2 bytes, and
        // ToInt16 reads only those 2.
        pdata = PadToLength(pdata, 2 + 2);

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;

        Array.Copy(pdata, idx, bBuff, 0, 2);
        structdata.MsgType = BitConverter.ToInt16(bBuff, 0);
        idx = idx + 2;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 2);
        structdata.MsgLen = BitConverter.ToInt16(bBuff, 0);
        idx = idx + 2;

        return structdata;
    }

    /// <summary>
    /// Decodes the 42-byte game-server query reply: State at 0, LoginKey at 4, SrvIP as 32 bytes of
    /// UTF-16 (16 code units) at 8, and SrvPORT as uint16 at 40.
    /// </summary>
    public static CS_LB_QUERY_GS_R CS_LB_QUERY_GS_R2Struct(byte[] pdata) {
        CS_LB_QUERY_GS_R structdata;
        structdata = new CS_LB_QUERY_GS_R();

        int idx = 0;
        byte[] bBuff = new byte[ 4 + 4 + 32 + 2 ];
        pdata = PadToLength(pdata, bBuff.Length);

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.State = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 4);
        structdata.LoginKey = BitConverter.ToInt32(bBuff, 0);
        idx = idx + 4;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        Array.Copy(pdata, idx, bBuff, 0, 32);
        // The IP text is cut at its first NUL, like the other text fields. A 16-character address
        // with no NUL still ends at the zeroed bytes 32 to 41 of bBuff.
        structdata.SrvIP = System.Text.Encoding.Unicode.GetString(bBuff).Split('\0').GetValue(0).ToString();
        idx = idx + 32;

        for (int i = 0; i < bBuff.Length; i++) bBuff[i] = 0;
        // Only 2 bytes are copied, so the port is an unsigned 16-bit value from 0 to 65535.
        Array.Copy(pdata, idx, bBuff, 0, 2);
        structdata.SrvPORT = BitConverter.ToUInt16(bBuff, 0);
        idx = idx + 2;

        return structdata;
    }

    /// <summary>
    /// Returns pdata itself, without copying, when it already has at least length bytes. Otherwise
    /// it returns a new zero-filled array of that length with pdata's bytes at the front. Example:
    /// 10 bytes padded to 24 give 24 bytes whose last 14 are zero, and null gives 24 zeros.
    /// </summary>
    private static byte[] PadToLength(byte[] pdata, int length) {
        if (pdata != null && pdata.Length >= length) {
            return pdata;
        }
        byte[] buf = new byte[length];
        if (pdata != null) {
            Array.Copy(pdata, buf, pdata.Length);
        }
        return buf;
    }

    /// <summary>
    /// 캐릭터 선택 서버의 CtrlBuffer 큐의 첫 항목을 처리합니다.
    /// 로그인 허가를 받으면 사용자 확인을 요청하고, 확인 결과와 게임 서버 정보를 처리합니다.
    /// </summary>
    /// <returns></returns>
    public byte CSRunLoop() {
        // When the inherited RunLoop reports 0, the queue is not touched and 0 is passed on; every
        // other path returns 1.
        if (RunLoop() == 0) {
            return 0;
        }
        // Only the head entry is examined, so each call handles at most one message, in arrival
        // order.
        if (ProceBufferQueueList.Count > 0) {
            m_Connect.WriteLog("CSRunLoop - Test ProceBufferQueueList.Count : (" + ProceBufferQueueList.Count + ") CommandID: "+ ProceBufferQueueList[0].CommendID );
            // Entries of type PRO_QUEUE_TYPE_PROCE return 1 from inside this branch. One whose ID
            // is not the login permission is not removed here and stays at the head.
            if (ProceBufferQueueList[0].CommendType == PRO_QUEUE_TYPE_PROCE ) {
                if ( ProceBufferQueueList[0].CommendID == (int)SystemCommandID.S2C_SCID_LOGIN_PERMISSION ) {

                    // The state check sends the user-check request only once. After sending,
                    // m_State becomes LOGIN_CS_CHK_CARDNAME, so a repeated permission entry is
                    // just removed.
                    if (m_State != (uint)LOGIN_CS_STATE.LOGIN_CS_CHK_CARDNAME) {

                        CS_LB_CHK_USER_S CLBSend = new CS_LB_CHK_USER_S();

                        // LoginSrvKey, PLUniID and m_Account are inherited members; the
                        // CS_LB_QUERY_GS case below overwrites LoginSrvKey. The key is cast to int
                        // to fill the 4-byte LoginKey slot.
                        CLBSend.LoginKey = (int)LoginSrvKey;
                        CLBSend.PLUniID  = PLUniID;
                        CLBSend.Account  = m_Account;

                        // The length 44 must equal the buffer size that CS_LB_CHK_USER_S2Byte
                        // allocates.
                        m_Connect.SendData((int)CS_LB_MESSAGE.CS_LB_CHK_USER, CS_LB_CHK_USER_S2Byte(CLBSend), 32 + 4 + 4 + 4);

                        m_State = (uint)LOGIN_CS_STATE.LOGIN_CS_CHK_CARDNAME;
                        m_Connect.WriteLog("Login to CS ,  Pass! ");
                    }
                    m_Connect.WriteLog ( "@DIY - CSRunLoop() - S2C_SCID_LOGIN_PERMISSION " );
                    // The permission entry is removed whether or not a request was sent.
                    ProceBufferQueueList.RemoveAt(0);

                }
                return 1;
            }

            // 쿼리 게임 서버
            switch (ProceBufferQueueList[0].CommendID )
            {
                // Entries whose ID matches neither case are not removed here and remain at the
                // head of the queue. The user-check result is kept in NowReason, with
                // NowReasonKind set to REASON_KIND_LOGIN and NowReason1 set to -1.
                case (int) CS_LB_MESSAGE.CS_LB_CHK_USER: {
                        CS_LB_CHK_USER_R Rdata = CS_LB_CHK_USER_R2Struct(ProceBufferQueueList[0].pData);

                        NowReasonKind = (byte)REASON_KIND.REASON_KIND_LOGIN;
                        NowReason = Rdata.State;
                        NowReason1 = -1;

                        // Only State 1 counts as success. Example: 1 sets m_State to
                        // S_STATE_OTHER_LOGIN (7), while 0 or a negative code sets S_STATE_FAIL
                        // (3).
                        if (Rdata.State == 1)
                        {
                            m_State = NetCtrlDEFINE.S_STATE_OTHER_LOGIN;
                            m_Connect.WriteLog ("Login  to CS Succend" );
                        }
                        else
                        {
                            m_State = NetCtrlDEFINE.S_STATE_FAIL;
                            m_Connect.WriteLog ("Login to CS Fail : " + Rdata.State );
                        }

                        ProceBufferQueueList.RemoveAt(0);

                        break;
                    }

                    // Only State 1 changes anything here. The returned key replaces LoginSrvKey,
                    // and RLS_IP, RLS_Port and RLS_Use = 1 record the game server's address. Any
                    // other State only logs and drops the entry.
                    case (int) CS_LB_MESSAGE.CS_LB_QUERY_GS: {

                        CS_LB_QUERY_GS_R Rdata = CS_LB_QUERY_GS_R2Struct(ProceBufferQueueList[0].pData);

                        m_Connect.WriteLog ( " CS_LB_QUERY_GS - Re Login GS Server - IP: " + 
                            Rdata.SrvIP + " ,PORT: " + Rdata.SrvPORT + " ,State: " + Rdata.State );

                        // 게임 진입을 위한 GS 서버 주소 및 포트정보
                        if(Rdata.State == 1)
                        {
                            LoginSrvKey = (uint)Rdata.LoginKey;

                            RLS_IP = Rdata.SrvIP;
                            RLS_Port = Rdata.SrvPORT;
                            RLS_Use = 1;
                            // S_STATE_SUCC (5) marks that the next server's address is now known.
                            m_State = NetCtrlDEFINE.S_STATE_SUCC;
                        }

                        ProceBufferQueueList.RemoveAt(0);
                        break;
                    }

            }

        } // if ( ProceBufferQueueList.Count > 0 )
                
        return 1 ;
    } // public byte CSRunLoop()
} // public class NetCtrlCS

} // namespace NetCtrlBase {
