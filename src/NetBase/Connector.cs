/*
 * Runs a TCP client that frames outgoing messages with an 8-byte header, optionally encrypts them,
 * and reassembles incoming bytes into messages. Connect opens the socket and starts an
 * asynchronous receive loop. Each BeginClientRecieved callback copies the received bytes into
 * packetdata's ring buffer and queues a start-and-length record. RunAnalyzePacketData is called
 * repeatedly; it hands the head record to packetdata to decode one message, then splits, merges or
 * drops records according to the result code. Decoded messages collect in
 * packetdata.ProceBufferQueueList, where the GetMessageBuffer methods read them and
 * DeleteMessageBuffer removes them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using LogBase;

namespace NetBase
{
    public class Connector
    {
        
        /// <summary>
        /// Set by Connect and used as the destination of every SendTo; it is null until Connect
        /// runs.
        /// </summary>
        private IPEndPoint TargetIEP = null;
        private Socket socket = null;

        /// <summary>
        /// Cached link state. The IsConnect getter overwrites it on every read, and
        /// BeginClientRecieved ends its loop when it is false.
        /// </summary>
        protected bool m_IsConnect;
        protected  bool m_IsInit;

        /// <summary>
        /// Turned on only by SetKey. It selects encryption in both SendData overloads and
        /// decryption in AnalyzePacketData.
        /// </summary>
        private bool bEncrypter = false;

        /// <summary>
        /// These are defaults only; Connect overwrites both before they are used.
        /// </summary>
        int port = 13000;          //指定連線的Port 
        string ip = "192.168.11.2";  //指定連線的IP 

        /// <summary>
        /// Scratch space for one receive of up to 10240 bytes. Its contents are copied into
        /// packetdata's ring buffer before the next BeginReceive reuses it.
        /// </summary>
        private byte[] SocketbyteMessage = new byte[1024 * 10];    // 存放目前收到Socket訊息

        public PacketData packetdata = new PacketData();               //封包資料
        
        /// <summary>
        /// Each entry marks a run of bytes in packetdata.packetDatas, which may be part of a
        /// message or several messages. The list is also the lock object shared by the receive
        /// callback and RunAnalyzePacketData.
        /// </summary>
        public List<PacketDataStruct> ProcePacketDataQueueList = new List<PacketDataStruct>(); // 封包資料收到的順序


        public  Connector()
        {
            m_IsConnect = false;
            IsInit = false;
        }
        public  bool IsConnect
        {
            set { m_IsConnect = value; }
            get
            {
                // Poll with SelectRead is true when data can be read or the peer has closed; true
                // with zero bytes available means closed. The result is therefore true only for an
                // existing socket not in that state, and reading the property also updates
                // m_IsConnect.
                m_IsConnect = socket != null && !(socket.Poll(1, SelectMode.SelectRead) && socket.Available == 0);
                return m_IsConnect;
            }
        }

        public bool IsInit
        {
            set { m_IsInit = value; }
            get { return m_IsInit; }
        }

        /// <summary>
        /// UI64Header to Byte[]
        /// </summary>
        /// <param name="structdata">structdata</param>
        /// <returns>byte[]</returns>
        /// m_CommandTypeAndID : UInt16
        /// m_CommandSize : UInt16
        /// m_Sequence : UInt16
        /// m_CRC : UInt16
        public byte[] UI64Header2Byte(UI64Header structdata)
        {
            byte[] sendbytes;
            int dataHeader_size = 8;
            int datapos = 0;
            byte[] headerdata = new byte[dataHeader_size];

            for (int i = 0; i < headerdata.Length; i++)
                headerdata[i] = 0x00;
            //////////////////////////////////////////////////////////////
            sendbytes = BitConverter.GetBytes(structdata.m_CommandTypeAndID);
            // Each field becomes two bytes in the machine's byte order at offsets 0, 2, 4 and 6.
            // PacketData.UI64Header2Struct reads them back in the same order.
            Array.Copy(sendbytes, 0, headerdata, datapos, sendbytes.Length);
            datapos += 2;
            //////////////////////////////////////////////////////////////
            sendbytes = BitConverter.GetBytes(structdata.m_CommandSize);
            Array.Copy(sendbytes, 0, headerdata, datapos, sendbytes.Length);
            datapos += 2;
            //////////////////////////////////////////////////////////////
            sendbytes = BitConverter.GetBytes(structdata.m_Sequence);
            Array.Copy(sendbytes, 0, headerdata, datapos, sendbytes.Length);
            datapos += 2;
            //////////////////////////////////////////////////////////////
            sendbytes = BitConverter.GetBytes(structdata.m_CRC);
            Array.Copy(sendbytes, 0, headerdata, datapos, sendbytes.Length);
            datapos += 2;
            //////////////////////////////////////////////////////////////
            return headerdata;
        }

        // 收到的資料備份到檔案中
        public void CreateLog(string path, string filesname)
        {
            // Every Logout write closes the stream again, so Open is normally false here.
            // InitLogFiles then runs on each call and appends another start marker.
            if (!Logout.Open) Logout.InitLogFiles(path, filesname);
        }
        // 關閉檔案
        public void CloseLog()
        {
            // Does nothing when the stream is already closed, which is the usual state between
            // writes.
            if (Logout.Open) Logout.closeLogFiles();
        }

        // 寫入檔案
        public void WriteLog(string str)
        {
            // Reopens the file because each Logout write closes it; before InitLogFiles has run,
            // nothing is written.
            Logout.newLogFiles();
            Logout.AddTextWrap(str);
        }

        // 產生加密器
        public void SetKey(string pchKey)
        {
            // Only the first key takes effect, since later calls are ignored once IsInit is set.
            // From then on, sends are encrypted and received data is decrypted.
            if (!IsInit)
            {
                packetdata.encrypter.SetKey(pchKey);
                bEncrypter = true;
                IsInit = true;
            }
        }
        // 連線
        public void Connect(string sNetIP, int iPORT_NUM)
        {
            try
            {
                ip = sNetIP;
                // IPAddress.Parse throws on a malformed string; that error and any connect failure
                // both go to the catch block.
                IPAddress TargetIP = IPAddress.Parse(ip);
                port = iPORT_NUM;
                TargetIEP = new IPEndPoint(TargetIP, port);

                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // Blocks until the TCP handshake completes or fails.
                socket.Connect(TargetIEP);
                WriteLog("Connection Succeeded : IP : " + ip + " Port : " + port + "");
                // The receive loop starts only after the connection exists, since BeginReceive
                // needs a connected socket.
                CreateBeginListen();
            }
            catch (Exception e)
            {
                
                WriteLog("*Error:Server is not active.  Please start server and try again. Connection Fail : IP : " + ip + " Port : " + port + "   ;   "+e.ToString());
                if (socket != null) socket.Close();
                socket = null;
                // After logging and discarding the socket, the exception is rethrown so the caller
                // learns that the connection failed.
                throw;
            }
        }

        // 關閉連線
        public void CloseConnect()
        {
            try
            {
                if (socket != null)
                {
                    WriteLog("CloseConnect Connected State : " + socket.Connected);
                    // Shutdown and Disconnect run only while the link is still up. m_IsConnect is
                    // cleared first, so the pending receive callback returns without reading.
                    if (IsConnect == true)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                        m_IsConnect = false;
                        WriteLog("CloseConnect Succeeded 0 - Shutdown(SocketShutdown.Both);"); 
                        socket.Disconnect(false);
                        WriteLog("CloseConnect Succeeded 1- Disconnect(false);");
                    }
                    // Close and nulling run even when the link is already down, so a later Connect
                    // starts with a new socket. Any failure here is only logged.
                    socket.Close();
                    WriteLog("CloseConnect Succeeded 2 - Close();");
                    socket = null;
                    WriteLog("CloseConnect Succeeded 3 - End");
                }
            }
            catch (Exception e) { WriteLog("*Error:CloseConnect fail. " + e.ToString()); }
        }

        /// <summary>
        /// The Sys overloads tag the packet with Command_Sys and the others with Command_User.
        /// Overloads without data send a header-only packet.
        /// </summary>
        public void SendSysData(int ID, byte[] data, int data_len)
        {
            SendData((ushort)PacketDataEnum.Command_Sys, ID, data, data_len);
        }

        public void SendSysData(int ID)
        {
            SendData((ushort)PacketDataEnum.Command_Sys, ID);
        }

        public void SendData(int ID, byte[] data, int data_len)
        {
            SendData((ushort)PacketDataEnum.Command_User, ID, data, data_len);
        }

        public void SendData(int ID)
        {
            SendData((ushort)PacketDataEnum.Command_User, ID);
        }

        /// <summary>
        /// Send Data
         /// </summary>
        public void SendData(ushort command_type, int ID, byte[] data, int data_len)
        {
            try
            {
                int i = 0;
                int header_size = 8;

                byte[] headerdata = new byte[header_size];
                // data_len must not exceed data.Length; otherwise Array.Copy throws and the send
                // is only logged as failed.
                byte[] bytesSend = new byte[data_len + header_size];
                byte[] body = new byte[data_len];
                Array.Copy(data, body, data_len);    // the body goes out with or without a key

                // When the link is down, the packet is dropped and only a log line records it.
                if (!IsConnect)
                {
                    WriteLog("*Send Data<T>( UInt16 command_type ,int ID, T data  , int data_len ) -  已斷線(off line)");
                    return;
                };

                UI64Header header;
                // ID fills the upper 12 bits and the command type's low 3 bits fill the bottom,
                // leaving bit 3 zero. For example, ID 5 with type 2 gives (5 << 4) | 2 = 82
                // (0x52). IDs above 4095 lose their high bits in the ushort cast.
                header.m_CommandTypeAndID = (ushort)((ID << 4) | (7 & command_type));
                // The size counts header plus body, so 20 data bytes give 28. The receiver
                // compares this value with the bytes it holds to find message boundaries.
                header.m_CommandSize = (ushort)(header_size + data_len);
                header.m_Sequence = 0;
                // The CRC covers the plain body before encryption, which is what AnalyzePacketData
                // checks after decrypting.
                header.m_CRC = CRCGenerator.CalcCRC(data, data_len);

                headerdata = UI64Header2Byte(header);
                string tempstr = string.Empty;

                if (bEncrypter)
                {
                    tempstr = string.Empty;
                    for (i = 0; i < headerdata.Length; i++)
                    {
                        tempstr += headerdata[i].ToString();
                        tempstr += ",";
                    }
                    WriteLog("Encrypter ~ Send Data - CommandType : " + command_type + ", CommandID : " + ID + ", HeaderData : " + tempstr);
                    // Header and body are encrypted in separate calls. AnalyzePacketData decrypts
                    // the 8 header bytes and the payload separately in the same way.
                    headerdata = packetdata.encrypter.Encrypt(headerdata, headerdata.Length);

                    tempstr = string.Empty;
                    for (i = 0; i < data_len; i++)
                    {
                        body[i] = data[i];
                        tempstr += data[i].ToString();
                        tempstr += ",";
                    }
                    WriteLog("Encrypter ~ Send Data - CommandType : " + command_type + ", CommandID : " + ID + ", Data : " + tempstr);
                    body = packetdata.encrypter.Encrypt(body, data_len);
                    WriteLog("Encrypter ~ Send Data :  end . bytesSend.Length:" + bytesSend.Length + " header_size :" + header_size);
                }

                // The packet goes out as the header at offset 0 followed by the body at offset 8,
                // in a single SendTo call.
                headerdata.CopyTo(bytesSend, 0);
                body.CopyTo(bytesSend, header_size);
                socket.SendTo(bytesSend, 0, bytesSend.Length, SocketFlags.None, TargetIEP);
                
                tempstr = string.Empty;
                for (i = 0; i < bytesSend.Length; i++)
                {
                    tempstr += bytesSend[i].ToString();
                    tempstr += ",";
                }
                WriteLog("(Send Data) - CommandType : " + command_type + ", CommandID : " + ID + ", Data : " + tempstr);

            }
            catch (Exception e) { WriteLog("*Error:SendStruct fail. " + e.ToString()); }
        }

        /// <summary>
        /// Send Data
        /// </summary>
        protected void SendData(ushort command_type, int ID)
        {
            try
            {
                int header_size = 8;
                byte[] headerdata = new byte[header_size];

                if (!IsConnect)
                {
                    WriteLog("*Send Data( UInt16 command_type ,int ID ) - 已斷線(off line)");
                    return;
                };

                UI64Header header;
                header.m_CommandTypeAndID = (ushort)((ID << 4) | (7 & command_type));
                // A header-only packet has a size of just the 8 header bytes and a CRC field of 0,
                // since there is no body.
                header.m_CommandSize = (ushort)header_size;
                header.m_Sequence = 0;
                header.m_CRC = 0;

                headerdata = UI64Header2Byte(header);

                string tempstr = string.Empty;
                if (bEncrypter)
                {
                    tempstr = string.Empty;
                    for (int i = 0; i < headerdata.Length; i++)
                    {
                        tempstr += headerdata[i].ToString();
                        tempstr += ",";
                    }
                    WriteLog("Encrypter ~ Send Data - CommandType : " + command_type + ", CommandID : " + ID + " ,header.Length :" + headerdata.Length + ", HeaderData : " + tempstr);
                    headerdata = packetdata.encrypter.Encrypt(headerdata, headerdata.Length);
                    WriteLog("Encrypter ~ Send Data - CommandType :  end");
                }
                // Only the 8 header bytes are sent.
                socket.SendTo(headerdata, 0, headerdata.Length, SocketFlags.None, TargetIEP);

                tempstr = string.Empty;
                for (int i = 0; i < headerdata.Length; i++)
                {
                    tempstr += headerdata[i].ToString();
                    tempstr += ",";
                }
                WriteLog("(Send Data) - CommandType : " + command_type + ", CommandID : " + ID + " ,header.Length" + headerdata.Length + ", HeaderData : " + tempstr);
            }
            catch (Exception e) { WriteLog("*Error:SendStruct fail. "+e.ToString()); }

        }

        /// <summary>
        /// 開始接收資料
        /// </summary>
        protected void CreateBeginListen()
        {
            try
            {

                // The socket is passed as state so the callback can end this receive and start the
                // next one on the same socket.
                socket.BeginReceive(SocketbyteMessage, 0, SocketbyteMessage.Length, SocketFlags.None, new AsyncCallback(BeginClientRecieved), socket);
                // m_IsConnect must be true for BeginClientRecieved to process data, because the
                // callback returns early when it is false.
                m_IsConnect = true;
            }
            catch (Exception e) { WriteLog("*Error:CreateBeginListen fail. " + e.ToString()); }
        }
        

         public void BeginClientRecieved(IAsyncResult ar)
         {
            try
            {
                // Runs each time a receive started by BeginReceive completes, possibly on a thread
                // other than the caller's.
                Socket remote = (Socket)ar.AsyncState;
                WriteLog("(BeginClientRecieved) Connected State : " + remote.Connected + " , m_IsConnect : " + m_IsConnect);

                // Returning without EndReceive or a new BeginReceive ends the receive loop; this
                // is how CloseConnect stops it.
                if (!m_IsConnect || !remote.Connected)
                    return;
                
                int recv = remote.EndReceive(ar);
                PacketDataStruct temp_Packetdata;

                if (recv > 0)
                {
                    //需要處理的封包陣列
                    temp_Packetdata = new PacketDataStruct();
                    // ReadIdx is read before copyPacketData advances it, so StartIdx is where this
                    // chunk begins in the ring buffer.
                    temp_Packetdata.StartIdx = packetdata.ReadIdx;
                    temp_Packetdata.SizeLen = recv;

                    // the main loop's RunAnalyzePacketData reads the same queue and buffer
                    lock (ProcePacketDataQueueList)
                    {
                        // Copying and enqueuing share the lock, so RunAnalyzePacketData never sees
                        // a record whose bytes are not yet in the ring buffer.
                        packetdata.copyPacketData(recv, SocketbyteMessage);
                        ProcePacketDataQueueList.Add(temp_Packetdata);
                    }
                    
                    string tempstr = string.Empty;
                    for (int i = 0; i < recv; i++)
                    {
                        tempstr += SocketbyteMessage[i].ToString();
                        tempstr += ",";
                    }
                    WriteLog("(" + ProcePacketDataQueueList.Count + ")Recieved Data : " + tempstr);
                    // 接收更多.... (after the log has read SocketbyteMessage)
                    remote.BeginReceive(SocketbyteMessage, 0, SocketbyteMessage.Length, SocketFlags.None, new AsyncCallback(BeginClientRecieved), remote);
                }
                else
                {
                    // A zero-byte receive means the peer closed. The socket is shut down and
                    // dropped, and no further receive is started.
                    WriteLog("*Error : BeginClientRecieved() - else");
                    remote.Shutdown(SocketShutdown.Both);
                    remote.Disconnect(false);
                    remote.Close();
                    m_IsConnect = false;
                    socket = null;
                }
                return;
            }
            catch (Exception e) { WriteLog("*Error:BeginClientRecieved fail. " + e.ToString()); }
        } 

        /// <summary>
        /// 處理接收到的封包資料
        /// </summary>
      public void RunAnalyzePacketData()
      {
          // 從收到的封包清單中選第一包資料來看 
          lock (ProcePacketDataQueueList)
          if (ProcePacketDataQueueList.Count > 0)
          {
              // The lock, written without braces, covers the whole if block, so the receive
              // callback cannot change the queue during analysis. At most one message is decoded
              // per call.
              WriteLog("ProcePacketDataQueueList() - PacketData Len : " + ProcePacketDataQueueList[0].SizeLen);

              // Result codes: 1 means the record is exactly one message, and 2 means it holds a
              // message plus more bytes. 3 means not enough bytes yet, 11 means still not enough
              // after more than 10000 consecutive tries, and 10 means a bad size or CRC.
              int result = packetdata.AnalyzePacketData(bEncrypter, ProcePacketDataQueueList[0].StartIdx, ProcePacketDataQueueList[0].SizeLen);

              //用掉完整的一個Packet之後

              // 在ProcessBuffer 有完整的封包內容
              if (result == 1)
              {
                  ProcePacketDataQueueList.RemoveAt(0);
              }
              // 在ProcessBuffer 內的內容大於處理內容
              else if (result == 2)
              {
                  PacketDataStruct temp_nextPacketdata;
                  temp_nextPacketdata = new PacketDataStruct();
                  // 移下次的buffer記錄開始點
                  temp_nextPacketdata.StartIdx = ProcePacketDataQueueList[0].StartIdx + packetdata.upPacketDataSize;
                  // The next message starts right after the decoded one, wrapping at MaxDataLen.
                  // For example, StartIdx 102390 and SizeLen 30 with a 20-byte message give a new
                  // record of StartIdx 10 (102410 - 102400) and SizeLen 10.
                  if (temp_nextPacketdata.StartIdx >= packetdata.MaxDataLen)
                      temp_nextPacketdata.StartIdx -= packetdata.MaxDataLen;

                  // 減原本的資料
                  temp_nextPacketdata.SizeLen = ProcePacketDataQueueList[0].SizeLen;
                  if (temp_nextPacketdata.SizeLen > packetdata.upPacketDataSize)
                      temp_nextPacketdata.SizeLen -= packetdata.upPacketDataSize;

                  // 刪除
                  ProcePacketDataQueueList.RemoveAt(0);
                  //再插回去　
                  ProcePacketDataQueueList.Insert(0, temp_nextPacketdata);
              }
              // ProcessBuffer少資料或資料不完整
              else if (result == 3 || result == 11)
              {
                  // Records are contiguous in the ring because each receive is copied at ReadIdx.
                  // Joining the first two therefore keeps the first start and adds the lengths, so
                  // (100, 6) and (106, 30) become (100, 36). With a single record nothing changes
                  // and the next call tries again.
                  if (ProcePacketDataQueueList.Count > 1)
                  {
                      PacketDataStruct temp_nextPacketdata;
                      temp_nextPacketdata = new PacketDataStruct();
                      temp_nextPacketdata.StartIdx = ProcePacketDataQueueList[0].StartIdx;
                      temp_nextPacketdata.SizeLen = ProcePacketDataQueueList[0].SizeLen;
                     
                      ProcePacketDataQueueList.RemoveAt(0);

                      // 兩個封包接成一個 - 再插回去
                      temp_nextPacketdata.SizeLen += ProcePacketDataQueueList[0].SizeLen;
                      ProcePacketDataQueueList.RemoveAt(0);
                      ProcePacketDataQueueList.Insert(0, temp_nextPacketdata);
                  
                  }
              }
              // Result 10 matches no branch, so the head record stays in the queue for the next
              // call.
              WriteLog("Packetdata.AnalyzePacketData  Return :"+result );
          }
      }

        /// <summary>
        /// 處理已接收的資料
        /// </summary>
      public ushort IsMessageBuffer()
      {
          // Returns the number of decoded messages waiting (0 when none), cast to ushort. It also
          // logs the first message's payload, whose length is its SizeLen less the 8 header bytes.
          if (packetdata.ProceBufferQueueList.Count > 0)
          {
              WriteLog("MessageBuffer - CommendType : " + packetdata.ProceBufferQueueList[0].CommendType +
                  " CommendID :" + packetdata.ProceBufferQueueList[0].CommendID +
                  " SizeLen:" + packetdata.ProceBufferQueueList[0].SizeLen);

              string tempstr = string.Empty;
              for (int i = 0; i < packetdata.ProceBufferQueueList[0].SizeLen - 8; i++)
              {
                  tempstr += packetdata.ProceBufferQueueList[0].pData[i].ToString();
                  tempstr += ",";
              }
              WriteLog("pData:" + tempstr);

              return (ushort)packetdata.ProceBufferQueueList.Count;
          }
          return 0;
      }

      public ushort GetMessageBufferCommandType()
      {
          return GetMessageBufferCommandType(0);
      }
      // 取得收到的命令類型
      public ushort GetMessageBufferCommandType(ushort idx)
      {
          // An idx past the end returns 0 rather than throwing; the same applies to the ID and
          // size getters below.
          if (packetdata.ProceBufferQueueList.Count > idx)
              return packetdata.ProceBufferQueueList[idx].CommendType;
          return 0;
      }

      public ushort GetMessageBufferCommandID()
      {
          return GetMessageBufferCommandID(0);
      }
      // 取得收到的命令ID
      public ushort GetMessageBufferCommandID(ushort idx)
      {
          if (packetdata.ProceBufferQueueList.Count > idx)
              return packetdata.ProceBufferQueueList[idx].CommendID;
          return 0;
      }

      public ushort GetMessageBufferDataSize()
      {
          return GetMessageBufferDataSize(0);
      }
      // 取得收到的資料大小
      public ushort GetMessageBufferDataSize(ushort idx)
      {
          if (packetdata.ProceBufferQueueList.Count > idx)
              return (ushort)(packetdata.ProceBufferQueueList[idx].SizeLen - packetdata.ProceBufferQueueList[idx].HeaderSize);
          return 0;
      }

      public byte[] GetMessageBufferData()
      {
          return GetMessageBufferData(0);
      }
      // 取得收到的資料
      public byte[] GetMessageBufferData( ushort idx)
      {
          if (packetdata.ProceBufferQueueList.Count > idx)
              return packetdata.ProceBufferQueueList[idx].pData;
          // Returns null when idx is past the end.
          return null;
      }

      public byte[] BufferDataToByte( byte[] pdata, uint MoveLen)
      {
          // Returns a new array without the first MoveLen bytes; for a 10-byte pdata and MoveLen
          // 4, it holds pdata[4] through pdata[9]. MoveLen must not exceed pdata.Length.
          byte[] outdata = new byte[pdata.Length - MoveLen];
          WriteLog("pdata.Length:" + pdata.Length + ",MoveLen:" + MoveLen);
          for (uint i = 0; i < pdata.Length - MoveLen; i++)
          {
              outdata[i] = pdata[MoveLen + i];
          }
          return outdata;
      }

      public void DeleteMessageBuffer()
      {
          DeleteMessageBuffer(0);
      }

      // 刪除第一筆收到的資料
      public void DeleteMessageBuffer(ushort idx)
      {
          // Messages stay queued until removed here, so index 0 keeps returning the same message
          // until the consumer deletes it. An out-of-range idx is ignored.
          if (packetdata.ProceBufferQueueList.Count > idx)
              packetdata.ProceBufferQueueList.RemoveAt(idx);
      }
        
        

    }
}
