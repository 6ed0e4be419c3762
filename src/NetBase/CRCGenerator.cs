using System;

namespace NetBase
{
	/// <summary>
	/// The CRC in a packet's header, taken over the plain body: CRC-16/CCITT (polynomial 0x1021, start 0),
	/// so an empty body gives 0, as a header without a body carries.
	/// </summary>
	public class CRCGenerator
	{
		public static ushort CalcCRC(byte[] data, int len)
		{
			ushort crc = 0;
			for (int i = 0; i < len; i++)
			{
				crc ^= (ushort)(data[i] << 8);
				for (int bit = 0; bit < 8; bit++)
				{
					if ((crc & 0x8000) != 0)
						crc = (ushort)((crc << 1) ^ 0x1021);
					else
						crc = (ushort)(crc << 1);
				}
			}
			return crc;
		}
	}
}
