using System;

using AlraLio.BCP;
using AlraLio.BCP.Utility;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for IntelliTraxPacketParser.
	/// </summary>
	public class IntelliTraxPacketParser
	{

		private ushort m_usCommand;
		private EPayloadType m_payloadType;
		private EPayloadSolicition m_payloadSolicition;
		private EPayloadStatus m_payloadStatus;
		private byte[] m_payload;
        private ushort[] m_usErrorCodes;


		protected IntelliTraxPacketParser()
		{
		}

		/// <summary>
		/// Constructor for IntelliTraxPacketParser
		/// </summary>
		/// <param name="packet">
		/// A <see cref="AlraLio.BCP.BCPPacket"/>
		/// </param>
		/// <exception cref="System.ArgumentNullException">This constructor was passed
		/// a null datum</exception>
		/// <exception cref="System.ArgumentException">bad BCP packet, more than one packet
		/// in this data packet, BCP packet had no command in it.</exception>
		public IntelliTraxPacketParser( BCPPacket packet )
		{
			if ( packet == null )
				throw new System.ArgumentNullException( "packet" );
			
			Byte [] packet_payload = packet.GetPayload();
			if ( packet_payload.Length < 2 )
				throw new System.ArgumentException("Invalid Packet, no command ID specified");

			// Bytes 0-1 are the flag-bearing command word, byte-swapped the same way
			// BCPPacketIntelliTrax writes it.
			m_usCommand = SwapBytes.Swap( ByteFormatter.GetUShort( new byte[] { packet_payload[0], packet_payload[1] } ) );
			m_payloadType = (EPayloadType) (( m_usCommand & 0xc000 ) >> 14 );
			m_payloadStatus = (EPayloadStatus) 
				( ( m_usCommand & 0x3000 ) >> 12 );
			m_payloadSolicition = (EPayloadSolicition) (( m_usCommand & 0x800 ) >> 11 );
			// 0xC7FF clears status and solicitation but keeps the two type bits, so a reply keeps
			// 0x8000 in its ID, as in 0x8068 or 0x8080.
			m_usCommand = (ushort) ( m_usCommand & 0xC7ff );				// mask off the status and solicitation bits
			// The payload handed out excludes the command word, so parsers index it from 0.
			m_payload = new Byte[ packet_payload.Length - 2 ];
			m_usErrorCodes = new ushort[0];

			for ( int i = 0; i < m_payload.Length; i ++ )			// copy the packet
				// payload into the packet parser.  the packet parser looks for specific
				// packets.
				m_payload[i] = packet_payload[ i+2 ];

			//
			// handle error messages from the PC
			//
			if ( m_payloadStatus == EPayloadStatus.RESPONSE_ERROR)					// check the error code status
				if ( packet_payload.Length > 5 )							// we have some error codes passed in
				{
					int numErrors = SwapBytes.Swap ( ByteFormatter.GetUShort( new byte[] { packet_payload[2], packet_payload[3] } )  );	// swaparoonie
					// For example, 8 bytes in total with a count of 5 gives min(5, 2) = 2 codes,
					// at bytes 4-5 and 6-7.
					numErrors = Math.Min( numErrors, ( packet_payload.Length - 4 ) / 2 );
					
					m_usErrorCodes = new ushort[ numErrors ];

					for ( int i = 0; i < numErrors; i ++ )
						m_usErrorCodes[i] = 
							SwapBytes.Swap ( ByteFormatter.GetUShort( new byte[] { packet_payload[4 + i * 2 ], packet_payload[5 + i * 2] } ) );
				}
		}

		
		/// <summary>
		/// retrieves the Command ID (from 0 to 0x4fff)
		/// </summary>
		/// <returns></returns>
		public virtual ushort GetCommandID()
		{
			return m_usCommand;
		}

		/// <summary>
		/// retrieves the PayloadType of the packet (Command, Reply, SharedData or Simulated Reply)
		/// </summary>
		/// <returns></returns>
		public EPayloadType GetPayloadType()
		{
			return m_payloadType;
		}

		/// <summary>
		/// retrieves the Solicition of the packet (Command, Reply)
		/// </summary>
		/// <returns></returns>
		public EPayloadSolicition GetPayloadSolicition()
		{
			return m_payloadSolicition;
		}


		/// <summary>
		/// retrieves the Payload Status (Success, Success Continues, Success Finished, 
		/// Error, Error Continues, Error Finished)
		/// </summary>
		/// <returns></returns>
		public EPayloadStatus GetPayloadStatus()
		{
			return m_payloadStatus;
		}


		/// <summary>
		/// retrieves the payload (the actual content of the packet)
		/// </summary>
		/// <returns></returns>
		public virtual Byte[] GetPayload()
		{
			return m_payload;
		}

		/// <summary>
		/// returns a string representation of the packet parser.
		/// </summary>
		/// <returns></returns>		
		public override string ToString()
		{
			string ToReturn = null;

			// The command is shown after masking, so the type bits still appear in the hex value.
			ToReturn = String.Format("Command [{0:X}] Location [{1}] Solicition [{2}] Status [{3}]", this.GetCommandID(), this.GetPayloadType(), this.GetPayloadSolicition(), this.GetPayloadStatus() );


			if ( GetPayloadStatus() == EPayloadStatus.RESPONSE_ERROR)
			{
				byte [] payload = GetPayload ();

				int numErr = 0;
				// Reads the error list from the stripped payload in big-endian order, in the same
				// layout as the constructor, capped by the length available.
				if ( payload.Length >= 2 )
					numErr = Math.Min( ( payload[0] << 8) + payload[1], ( payload.Length - 2 ) / 2 );

				if ( numErr > 0 ) {
					for (int err = 0; err < numErr; err ++ )
					{
						int errID;
						errID = ( payload[2 + 2 * err ] << 8 ) + payload [ 2 + 2 * err + 1];
						ToReturn += String.Format(" Error[{0}] = 0x{1:X}", err,  errID );
					}
				}
			}
			return ToReturn;
		}


		/// <summary>
		/// returns the payload length
		/// </summary>
		/// <returns></returns>
		public int GetPayloadLength()
		{
			return this.m_payload.Length;
		}
		
		/// <summary>
		/// returns an array of UINT errors in the packet.  This is only valid if the packet parser is
		/// in the <code>RESPONSE_ERROR</code> mode.
		/// </summary>
		/// <returns></returns>
		public UInt16[] GetErrorCodes()
		{
			return this.m_usErrorCodes;
		}
	}
}
