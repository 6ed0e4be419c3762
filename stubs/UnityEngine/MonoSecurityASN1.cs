// Stand-in for Mono's internal ASN.1 reader (Mono.Security.ASN1), which the engine's Mono runtime carries and
// game code reaches by Type.GetType("Mono.Security.ASN1"). A DER reader: tag, value, and the items of a
// constructed value. The engine stand-in resolves that type name to this class.
using System;
using System.Collections.Generic;

namespace Mono.Security
{
	public class ASN1
	{
		readonly List<ASN1> items = new List<ASN1>();

		public byte Tag { get; private set; }

		public byte[] Value { get; private set; }

		public int Count { get { return items.Count; } }

		public ASN1 this[int index] { get { return index < items.Count ? items[index] : null; } }

		public ASN1(byte[] data)
		{
			int pos = 0;
			Read(data, ref pos, this);
		}

		ASN1() { }

		static void Read(byte[] data, ref int pos, ASN1 node)
		{
			node.Tag = data[pos++];
			int length = data[pos++];
			if ((length & 0x80) != 0)
			{
				int bytes = length & 0x7F;
				length = 0;
				for (int i = 0; i < bytes; i++) length = (length << 8) | data[pos++];
			}
			node.Value = new byte[length];
			Buffer.BlockCopy(data, pos, node.Value, 0, length);
			if ((node.Tag & 0x20) != 0)
			{
				int inner = 0;
				while (inner < length)
				{
					ASN1 child = new ASN1();
					Read(node.Value, ref inner, child);
					node.items.Add(child);
				}
			}
			pos += length;
		}
	}
}
