using System.Security.Cryptography;  // Aes Class
using UnityEngine;
using System.Net.Sockets;

namespace NetCtrlBase {
/// <summary>
/// 서버들에게서 Recv한 데이터를 긁어와서 분석하기 쉽게 가공하는 역할
/// 바디 데이터의 사이즈가 0이어도 CtrlBuffer는 유효함.(홀딩을 위해 무시)
/// </summary>
public class CtrlBuffer {

    public byte CommendType;
    public ushort CommendID;
    public byte[] pData;
    public ushort SizeLen;

    public CtrlBuffer() {
        CommendType = 0;
        CommendID = 0;
        SizeLen = 0;
    }

    /// <summary>
    /// 커멘드타입, 커멘드아이디, 바디의길이, 바디데이터를 세팅.
    /// </summary>
    /// <param name="commendtype"></param>
    /// <param name="commendid"></param>
    /// <param name="sizelen"></param>
    /// <param name="pdata"></param>
    public CtrlBuffer(ushort commendtype, ushort commendid, ushort sizelen, byte[] pdata) {
        CommendType = (byte)commendtype;
        CommendID = commendid;
        SizeLen = sizelen;
        if (sizelen > 0) {
            int i = 0;
            int avail = (pdata == null) ? 0 : pdata.Length;
            pData = new byte[sizelen];
            for (i = 0; i < sizelen && i < avail; i++) {
                pData[i] = pdata[i];
            }
        }
    }

} // public class CtrlBuffer {
} // namespace NetCtrlBase {
