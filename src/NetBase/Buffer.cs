using System;

namespace NetBase
{
	/// <summary>
	/// A packet taken out of the received data (PacketData.AnalyzePacketData): the header's command type and ID,
	/// the packet's whole size (header included) and the plain body.
	/// </summary>
	public class Buffer
	{
		public byte CommendType;		// type & 7 : 1 system, 2 application
		public ushort CommendID;		// ID = type-and-ID word >> 4
		public ushort SizeLen;			// header + body
		public ushort HeaderSize = 8;
		public byte[] pData;			// body

		public Buffer(ushort typeAndId, ushort size, byte[] body)
		{
			CommendType = (byte)(typeAndId & 7);
			CommendID = (ushort)(typeAndId >> 4);
			SizeLen = size;
			pData = body;
		}
	}
}
