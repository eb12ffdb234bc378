using System;

using AlraLio.BCP;
using AlraLio.BCP.Utility;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Builds an outgoing packet whose first two bytes are the command word, with type, status and
	/// solicitation flags folded into its top five bits, followed by the payload unchanged.
	/// </summary>
	public class BCPPacketIntelliTrax : BCPPacket
    {
        public BCPPacketIntelliTrax( ushort command, EPayloadType eEPayloadType, EPayloadSolicition eEPayloadSolicition, EPayloadStatus eEPayloadStatus,
			byte[] payLoad) 
		{
			byte[] buf = new byte[ payLoad.Length + 2];					// two more bytes for the command

			// Type takes bits 15-14, status bits 13-12 and solicitation bit 11; each value is
			// masked so that an out-of-range enum cannot spill into a neighbouring field or the
			// command bits.
			int ePayloadCode = (((int)eEPayloadType) << 14) &0xc000;		// shift the two most significant bits tot the left
			int ePayloadStatusCode = (((int)eEPayloadStatus) << 12) &0x3000;	//shift the nex two bits
			int ePayloadSoliciationCode = (((int)eEPayloadSolicition) << 11) &0x800;	//shift the nex bitv

			// The command should leave bits 15-11 clear, or the OR merges with the flags; for
			// example command 0x0068 with type 2 becomes 0x8068.
			command |= (ushort) (ePayloadCode | ePayloadSoliciationCode | ePayloadStatusCode);   // adding prefix to command

			// The command word is byte-swapped before it is written, and the parsers swap it back
			// on read, so both sides must change together.
			ByteFormatter.GetBytes ( SwapBytes.Swap (command) ).CopyTo ( buf, 0);
			payLoad.CopyTo ( buf, 2);
			base.Init( buf );
		}

	}
}
