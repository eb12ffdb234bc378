using System;
using AlraLio.BCP;
using System.IO;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for IntelliTraxPacketParserUtility.
	/// </summary>
	public class IntelliTraxPacketParserUtility
	{
		public IntelliTraxPacketParserUtility()
		{
		}

		/// <summary>
		/// gets the packet parser for a single BCP packet.  This is used for RawData in the serial port and
		/// PacketData in the Win32 driver
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		private IntelliTraxPacketParser GetSingleIntelliTraxPacketParser (Byte[] bytes)
		{
			// Parses a buffer that must hold exactly one packet; a second packet throws, and an
			// empty buffer passes null to the parser, which throws ArgumentNullException.
			IBCPPacket packet = null;
			using (BCPInputStream bcpPacketIS = new BCPInputStream ( new MemoryStream ( bytes )))
			{
				packet = bcpPacketIS.ReadNextBCPPacket ();
				if (bcpPacketIS.ReadNextBCPPacket () != null)
					throw new System.ApplicationException("Received more than one BCP Packet for a single RawData event");
			}
			return new IntelliTraxPacketParser ( packet as BCPPacket );
		}

		/// <summary>
		/// retrieves the command id for an Inetlitrax packet that consists of a single packet
		/// (not threaded).
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		virtual public ushort GetSingleIntelliTraxCommandID(Byte[] bytes  )
		{
			return GetSingleIntelliTraxPacketParser (bytes).GetCommandID();
		}
	}
}
