using System;
using System.IO;
using AlraLio.BCP;
using AlraLio.IntelliTraxBCP;

namespace AlraLio.IntelliTraxBCP.Tests
{
	/// <summary>
	/// Frames packets as they go on the wire and reads them back as a caller does.
	/// </summary>
	internal static class Wire
	{
		public static string Hex( byte[] bytes )
		{
			return BitConverter.ToString( bytes );
		}

		public static string Hex( BCPPacket packet )
		{
			return Hex( packet.GetPayload() );
		}

		public static string Hex( BCPPacket packet, int iOffset, int iCount )
		{
			return BitConverter.ToString( packet.GetPayload(), iOffset, iCount );
		}

		public static IntelliTraxPacketParser Read( BCPPacket packet )
		{
			using ( BCPInputStream input = new BCPInputStream( new MemoryStream( packet.GetPacket() ) ) )
				return new IntelliTraxPacketParser( input.ReadNextBCPPacket() );
		}

		/// <summary>
		/// An instrument's reply: the type comes from the top two bits of the command.
		/// </summary>
		public static BCPPacket Reply( ushort command, EPayloadStatus status, params byte[] data )
		{
			return new BCPPacketIntelliTrax( command, (EPayloadType) ( command >> 14 ), EPayloadSolicition.DIRECT, status, data );
		}

		public static IntelliTraxPacketParser Parse( ushort command, params byte[] data )
		{
			return Read( Reply( command, EPayloadStatus.RESPONSE_FINISHED_SUCCESS, data ) );
		}

		public static MemoryStream Stream( params BCPPacket[] packets )
		{
			MemoryStream stream = new MemoryStream();
			foreach ( BCPPacket packet in packets )
			{
				byte[] frame = packet.GetPacket();
				stream.Write( frame, 0, frame.Length );
			}
			stream.Position = 0;
			return stream;
		}
	}
}
