/*
 * Keeps received bytes in a 102400-byte ring buffer and turns them into decoded messages.
 * copyPacketData appends each received chunk at ReadIdx, wrapping at MaxDataLen. AnalyzePacketData
 * reads one 8-byte header and its payload from a given start and length, decrypts them when asked,
 * checks the CRC and appends a Buffer to ProceBufferQueueList. Its return code and
 * upPacketDataSize tell the caller how to move its start-and-length records.
 */
using System;
using System.Collections.Generic;

namespace NetBase
{ 
    /// <summary>
    /// Marks a run of received bytes in the ring buffer; the run may start near the end and wrap to
    /// index 0.
    /// </summary>
    public struct PacketDataStruct
    {
        public PacketDataStruct(int startIdx, int  sizeLen )
       {
           StartIdx = startIdx;
           SizeLen = sizeLen;
       }

        public int StartIdx; //開始位置
        public int SizeLen; //總長度
    }

    public class PacketData
    {
        /// <summary>
        /// Ring buffer size; every index into packetDatas wraps by subtracting this value once.
        /// </summary>
        public int MaxDataLen = 1024 * 100;
        public byte[] packetDatas;
        /// <summary>
        /// Next write position in packetDatas, advanced by copyPacketData.
        /// </summary>
        public int ReadIdx ;
        /// <summary>
        /// Size of the last message decoded with result 2, which the caller uses to step past it.
        /// </summary>
        public int  upPacketDataSize ;
        /// <summary>
        /// Counts consecutive results where not enough data was available; it is reset when a
        /// message decodes with result 1 or 2.
        /// </summary>
        public int iPacketDataLifeTime;

        public List<Buffer> ProceBufferQueueList = new List<Buffer>();     //  處理好的資料
       
 
        /// <summary>
        /// Serves both directions: Connector encrypts with it and AnalyzePacketData decrypts.
        /// </summary>
        public DataEncrypter encrypter = new DataEncrypter(); 

        public PacketData()
        {
            iPacketDataLifeTime = 0;
            upPacketDataSize = 0;
            ReadIdx = 0;
            packetDatas = new byte[MaxDataLen];
        }

        protected void WriteLog(string str)
        {
            LogBase.Logout.newLogFiles();
            LogBase.Logout.AddTextWrap(str);
        }
        /// <summary>
        /// Byte[] to UI64Header
        /// </summary>
        /// <param name="data">Byte[]</param>
        /// <returns>UI64Header</returns>
        /// m_CommandTypeAndID : UInt16
        /// m_CommandSize : UInt16
        /// m_Sequence : UInt16
        /// m_CRC : UInt16
        public UI64Header UI64Header2Struct(byte[] pdata)
        {
            UI64Header structdata = new UI64Header();
            int datapos = 0;

            int i = 0;
            byte[] tempBuffer = new byte[64];

            {
                for (i = 0; i < tempBuffer.Length; i++) tempBuffer[i] = 0x00;
                // Each two-byte field is copied into a zeroed scratch array and converted with
                // BitConverter at offsets 0, 2, 4 and 6, the order Connector.UI64Header2Byte
                // writes them. pdata needs at least 8 bytes.
                Array.Copy(pdata, datapos, tempBuffer, 0, 2);
                structdata.m_CommandTypeAndID = BitConverter.ToUInt16(tempBuffer, 0);
                datapos += 2;
            }
            {
                for (i = 0; i < tempBuffer.Length; i++) tempBuffer[i] = 0x00;
                Array.Copy(pdata, datapos, tempBuffer, 0, 2);
                structdata.m_CommandSize = BitConverter.ToUInt16(tempBuffer, 0);
                datapos += 2;
            }
            {
                for (i = 0; i < tempBuffer.Length; i++) tempBuffer[i] = 0x00;
                Array.Copy(pdata, datapos, tempBuffer, 0, 2);
                structdata.m_Sequence = BitConverter.ToUInt16(tempBuffer, 0);
                datapos += 2;
            }
            {
                for (i = 0; i < tempBuffer.Length; i++) tempBuffer[i] = 0x00;
                Array.Copy(pdata, datapos, tempBuffer, 0, 2);
                structdata.m_CRC = BitConverter.ToUInt16(tempBuffer, 0);
                datapos += 2;
            }
            return structdata;
        }


        //將收到的資料放在圓形buffer
        public void copyPacketData(int sizelen, byte[] sdata)
        {
            int i = 0;
            int temppack = 0;
            for (i = 0; i < sizelen; i++)
            {
                // With ReadIdx 102395 and 10 bytes, five bytes go to 102395 through 102399 and
                // five to 0 through 4, and ReadIdx becomes 5.
                temppack = ReadIdx + i;
                if (temppack >= MaxDataLen)
                    temppack -= MaxDataLen;
                packetDatas[temppack] = sdata[i];
            }
            //存入下次儲存的位置
            ReadIdx = ReadIdx + sizelen;
            if (ReadIdx >= MaxDataLen)
                ReadIdx = ReadIdx - MaxDataLen;
        }

        //Byte[]解析成 UI64Header ， 若資料是正常的就送入Buffer
        // 若不正常送出狀態碼
        public int AnalyzePacketData(bool bEncrypter, int datastart, int datasize)
        {
            int result = 0;
            int i = 0;
            int temppack = 0;
            UI64Header header = new UI64Header();
            int headerinit_size = 8;
            byte[] headerinitdata = new byte[headerinit_size];
            for (i = 0; i < headerinit_size; i++)
            {
                // The header may straddle the end of the ring, so each index is wrapped.
                temppack = datastart + i;
                if (temppack >= MaxDataLen)
                    temppack -= MaxDataLen;
                headerinitdata[i] = packetDatas[temppack];
            }

            string tempstr = string.Empty;
            if (bEncrypter)
            {
                tempstr = string.Empty;
                for (i = 0; i < headerinit_size; i++)
                {
                    tempstr += headerinitdata[i].ToString();
                    tempstr += ",";
                }
                WriteLog("Encrypter - Recieved Data  ~ Header Data: " + tempstr);

                headerinitdata = encrypter.Decrypt(headerinitdata, headerinit_size);
                WriteLog("Encrypter - Recieved Data :  end");
            }

            header = UI64Header2Struct(headerinitdata);

            // A size below 8 cannot hold its own header, so the data is reported as bad (10) and
            // upPacketDataSize is left unchanged.
            if (header.m_CommandSize < headerinit_size)
            {//長度小於標頭,資料錯誤
                WriteLog("*CommandSize error : " + header.m_CommandSize + " , DataSize : " + datasize);
                return 10;
            }

            // datasize is the length of the caller's record. For example, a 28-byte message in a
            // 40-byte record gives 2 with upPacketDataSize 28, while in a 20-byte record it gives
            // 3.
            if (header.m_CommandSize < datasize)
            {//輸出長度不夠正常取出
                result = 2;
                upPacketDataSize = header.m_CommandSize;
            }
            else if (header.m_CommandSize > datasize)
            {//資料不夠要等待
                result = 3;
                WriteLog("CommandSize : " + header.m_CommandSize + " , DataSize : " + datasize);
                // After more than 10000 consecutive incomplete results the code becomes 11; the
                // counter keeps growing until a message decodes.
                if ((++iPacketDataLifeTime) > 10000)
                {
                    result = 11;
                }
            }
            else if (header.m_CommandSize == datasize)
            {
                result = 1;
            }

            // 長度正常時
            if (result == 1 || result == 2)
            {
                iPacketDataLifeTime = 0;
                int pData_size = header.m_CommandSize - headerinit_size;
                byte[] pData = new byte[pData_size];
                for (i = 0; i < pData_size; i++)
                {
                    // The payload follows the header at datastart + 8 and wraps the same way.
                    temppack = datastart + i + headerinit_size;
                    if (temppack >= MaxDataLen)
                        temppack -= MaxDataLen;
                    pData[i] = packetDatas[temppack];
                }

                if (bEncrypter)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < pData_size; i++)
                    {
                        tempstr += pData[i].ToString();
                        tempstr += ",";
                    }
                    WriteLog("Encrypter - Recieved Data ~ pData : " + tempstr);

                    pData = encrypter.Decrypt(pData, pData_size);
                    WriteLog("Encrypter - Recieved Data :  end");
                }
               
                // The CRC is taken over the decrypted payload, matching the sender, which computes
                // it before encrypting.
                UInt16 CRCdata = CRCGenerator.CalcCRC(pData, pData_size);
                if (header.m_CRC == CRCdata)
                {
                    //加入收到的佇列
                    Buffer temp_buffer = new Buffer(header.m_CommandTypeAndID, header.m_CommandSize, pData);
                    ProceBufferQueueList.Add(temp_buffer);

                    WriteLog("Add to Buffer : CommandTypeAndID : " + header.m_CommandTypeAndID + " , CommandSize : " + header.m_CommandSize +  " , CRC: " +header.m_CRC + " m_Sequence : "+header.m_Sequence );
                }
                else
                {
                    WriteLog("*CRC error .Before CRC : " + header.m_CRC + " , CommandTypeAndID : " + header.m_CommandTypeAndID + " , CommandSize : " + header.m_CommandSize + " m_Sequence : " + header.m_Sequence );
                    // A CRC mismatch also yields 10, after the lifetime counter has already been
                    // reset above.
                    result = 10;
                }

            }
            return result;
        }
    }
}
