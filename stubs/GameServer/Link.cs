// Stand-in for the online game's servers: one client connection, framed as the client frames it
// (NetBase.Connector and PacketData). Little-endian header of 8 bytes: u16 (ID << 4) | type, u16 size
// (header + body), u16 sequence 0, u16 CRC of the plain body; header and body are enciphered in two
// separate calls of the game's own cipher (DataEncrypter) with the key that NetCtrlAll sets.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using NetBase;

namespace GameServer
{
	public class Link
	{
		public const string Key = "YOUR_CONNECTION_KEY";	// NetCtrlAll.RunLoop: SetKey on the LS, CS and GS links
		public const int SysType = 1, AppType = 2;			// PacketDataEnum

		static readonly DataEncrypter cipher = NewCipher();

		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly object sendLock = new object();

		public Account User;		// the account this link logged in, null before

		public Link(TcpClient client)
		{
			this.client = client;
			stream = client.GetStream();
		}

		static DataEncrypter NewCipher()
		{
			DataEncrypter c = new DataEncrypter();
			c.SetKey(Key);
			return c;
		}

		/// <summary>The bytes of one packet as they go on the wire.</summary>
		public static byte[] Frame(int type, int id, byte[] body)
		{
			byte[] packet = new byte[8 + body.Length];
			BitConverter.GetBytes((ushort)((id << 4) | (type & 7))).CopyTo(packet, 0);
			BitConverter.GetBytes((ushort)packet.Length).CopyTo(packet, 2);
			BitConverter.GetBytes(CRCGenerator.CalcCRC(body, body.Length)).CopyTo(packet, 6);
			byte[] header = cipher.Encrypt(Slice(packet, 0, 8), 8);
			byte[] data = cipher.Encrypt(Slice(body, 0, body.Length), body.Length);
			header.CopyTo(packet, 0);
			data.CopyTo(packet, 8);
			return packet;
		}

		/// <summary>Reads one packet; false at the end of the connection or on a packet that does not hold together.</summary>
		public bool Read(out int type, out int id, out byte[] body)
		{
			type = id = 0;
			body = null;
			try
			{
				byte[] header = new byte[8];
				stream.ReadExactly(header, 0, 8);
				cipher.Decrypt(header, 8);
				int size = BitConverter.ToUInt16(header, 2);
				if (size < 8) return false;
				body = new byte[size - 8];
				stream.ReadExactly(body, 0, body.Length);
				cipher.Decrypt(body, body.Length);
				int typeAndId = BitConverter.ToUInt16(header, 0);
				type = typeAndId & 7;
				id = typeAndId >> 4;
				return CRCGenerator.CalcCRC(body, body.Length) == BitConverter.ToUInt16(header, 6);
			}
			catch (IOException) { return false; }
			catch (ObjectDisposedException) { return false; }
		}

		public void Send(int type, int id, byte[] body)
		{
			byte[] packet = Frame(type, id, body);
			try { lock (sendLock) stream.Write(packet, 0, packet.Length); }
			catch (IOException) { }
			catch (ObjectDisposedException) { }
		}

		public void Close() { client.Close(); }

		static byte[] Slice(byte[] a, int at, int n)
		{
			byte[] s = new byte[n];
			Array.Copy(a, at, s, 0, n);
			return s;
		}

		/// <summary>A UTF-16LE string in a fixed slot, cut at its first zero.</summary>
		public static string Text(byte[] body, int at, int bytes)
		{
			if (body.Length < at + bytes) return "";
			return Encoding.Unicode.GetString(body, at, bytes).Split('\0')[0];
		}
	}

	/// <summary>Builds a reply body: little-endian numbers and zero-padded UTF-16LE strings in fixed slots.</summary>
	public class Body
	{
		readonly MemoryStream m = new MemoryStream();

		public Body Int(int v) { m.Write(BitConverter.GetBytes(v), 0, 4); return this; }
		public Body UInt(uint v) { m.Write(BitConverter.GetBytes(v), 0, 4); return this; }
		public Body UShort(int v) { m.Write(BitConverter.GetBytes((ushort)v), 0, 2); return this; }
		public Body Byte(int v) { m.WriteByte((byte)v); return this; }

		public Body Text(string s, int bytes)
		{
			byte[] slot = new byte[bytes];
			byte[] t = Encoding.Unicode.GetBytes(s);
			Array.Copy(t, slot, Math.Min(t.Length, bytes - 2));
			m.Write(slot, 0, bytes);
			return this;
		}

		public byte[] Bytes { get { return m.ToArray(); } }
	}
}
