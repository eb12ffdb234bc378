using System;
using System.IO;

using AlraLio.BCP;
using AlraLio.BCP.Utility;
using System.Collections;
using AlraLio.IntelliTraxBCP.Utility;
using AlraLio.IntelliTraxBCP.Commands;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for IntelliTraxPacketParserReader.
	/// </summary>
	public class IntelliTraxPacketParserReader
	{
		
		private BCPInputStream m_bcpPacketIS;

		/// <summary>
		/// Constructor for IntelliTraxPacketParserReader
		/// </summary>
		/// <param name="bcpPacketIS">
		/// A <see cref="AlraLio.BCP.BCPInputStream"/>
		/// </param>
		/// <exception cref="System.ArgumentNullException">null BCPInputStream passed in</exception>
		public IntelliTraxPacketParserReader( BCPInputStream bcpPacketIS ) 
		{
			if ( bcpPacketIS == null )
				throw new System.ArgumentNullException("bcpPacketIS");
			m_bcpPacketIS = bcpPacketIS;
		}

		protected IntelliTraxPacketParserReader()
		{
		}

		
		/// <summary>
		/// Returns an array that contains all of the PacketParsers read with the 
		/// specified ending command IDs.
		/// </summary>
		/// <param name="commandComplete">
		/// A <see cref="ushort"/> The command that we are going to catch the complete flag
		/// on to end the reading.
		/// </param>
		public virtual IntelliTraxPacketParser[] ReadPacketParser( ushort commandComplete )
		{
			return ReadPacketParser( commandComplete, false );
		}
		
		/// <summary>
		/// Reads with no copy stream; a true flag skips 0x8060 packets.
		/// </summary>
		public virtual IntelliTraxPacketParser[] ReadPacketParser( ushort commandComplete, bool bIgnoreIOStatus )
		{
			return ReadPacketParser( commandComplete, bIgnoreIOStatus, null);
		}
		/// <summary>
		/// Converts the BCPPacket to an IntelliTraxPacketParser object, and will also optionally
		/// ignombre all IO status commands.
		/// </summary>
		/// <param name="commandComplete">
		/// the command with which we will exit the routine so we don't get into an endless
		/// loop reading.
		/// </param>
		/// <param name="bIgnoreIOStatus">
		///true if we are ignoring all the status commands
		/// A <see cref="System.Boolean"/>
		/// </param>
		/// <param name="streamOutput">optional stream to which the raw packets are copied</param>
		/// <returns>
		/// the packet parsers that were read in.
		/// </returns>
		public virtual IntelliTraxPacketParser[] ReadPacketParser( ushort commandComplete, bool bIgnoreIOStatus, Stream streamOutput )
		{
			// Reads packets until one carries commandComplete with a finished-success or error
			// status, or until the stream returns null.
			ArrayList AL_packetParsers = new ArrayList();

			IBCPPacket packet = m_bcpPacketIS.ReadNextBCPPacket();
			
			while ( packet != null )
			{
				IntelliTraxPacketParser parser = new IntelliTraxPacketParser( packet as BCPPacket );
				
				// Skipped status packets are neither copied to streamOutput nor returned.
				if ( bIgnoreIOStatus && parser.GetCommandID () == CommandFactory.IO_STATUS )
					packet = m_bcpPacketIS.ReadNextBCPPacket();
				else 
				{
					

					// A raw packet is written only once it has been accepted, so the copy matches
					// the returned array.
					if (streamOutput != null)
					{
					 Byte[] buf = packet.GetPacket();
					 streamOutput.Write (buf, 0, buf.Length);
					}
				 
					AL_packetParsers.Add( parser );
					

					//
					// Check and see if the command we are looking for is complete
					// 
					if (  ( parser.GetCommandID() == commandComplete ) && (  
						( parser.GetPayloadStatus () == EPayloadStatus.RESPONSE_FINISHED_SUCCESS ) ||
						( parser.GetPayloadStatus () == EPayloadStatus.RESPONSE_ERROR ) ) )
					{
						// The packet that ends the read is included in the result.
						break;
					}
					packet = m_bcpPacketIS.ReadNextBCPPacket();
				}
			}

			return (IntelliTraxPacketParser [] ) AL_packetParsers.ToArray ( typeof ( IntelliTraxPacketParser ) );
		}
	}
}
