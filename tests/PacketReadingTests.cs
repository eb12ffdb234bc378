/*
 * Exercises the read path from bytes to parsed replies. BCPInputStream splits a stream into
 * frames, and IntelliTraxPacketParser decodes each frame's command word, type, solicitation,
 * status and error codes. IntelliTraxPacketParserReader collects parsers until the awaited command
 * finishes, and the threaded reader adds a timeout around it. Streams are assembled by Wire.Stream
 * from framed packets. TrickleStream acts as a socket that delivers one byte per read;
 * SilentStream acts as one that never delivers.
 */
using System;
using System.IO;
using System.Threading;
using AlraLio.BCP;
using AlraLio.IntelliTraxBCP.Commands;
using Xunit;
using static AlraLio.IntelliTraxBCP.Tests.Wire;

namespace AlraLio.IntelliTraxBCP.Tests
{
	public class PacketReadingTests
	{
		/// <summary>
		/// A socket that delivers one byte a read.
		/// </summary>
		private class TrickleStream : MemoryStream
		{
			public TrickleStream( byte[] bytes ) : base( bytes ) { }

			/// <summary>
			/// Caps every read at one byte. The first Read in ReadNextBCPPacket therefore gets only
			/// half the length word, and ReadFully must loop for the rest and for every payload
			/// byte.
			/// </summary>
			public override int Read( byte[] buffer, int offset, int count )
			{
				return base.Read( buffer, offset, Math.Min( count, 1 ) );
			}
		}

		/// <summary>
		/// A socket whose instrument never answers.
		/// </summary>
		private class SilentStream : MemoryStream
		{
			/// <summary>
			/// Blocks the calling thread indefinitely, so a read on this stream never returns.
			/// </summary>
			public override int Read( byte[] buffer, int offset, int count )
			{
				Thread.Sleep( Timeout.Infinite );
				return 0;
			}
		}

		/// <summary>
		/// Wraps a stream in the two layers the tests read through: framing, then parsing.
		/// </summary>
		private static IntelliTraxPacketParserReader Reader( Stream stream )
		{
			return new IntelliTraxPacketParserReader( new BCPInputStream( stream ) );
		}

		[Fact]
		public void FramesCarryTheLengthHighByteFirstAndAreReadInOrderFromPieces()
		{
			// 300 = 0x012C, so the frame begins 01-2C, followed by the zero payload.
			BCPPacket big = new BCPPacket( new byte[300] );
			Assert.Equal( "01-2C-00-00", Hex( big.GetPacket() ).Substring( 0, 11 ) );

			BCPPacket first = CommandFactory.CreateMoveXMotorPacket( 12.34f );
			BCPPacket second = CommandFactory.CreateInstrumentTypePacket();
			// Three frames back to back (small, 300 bytes, small), each delivered one byte at a
			// time.
			MemoryStream stream = Stream( first, big, second );
			using ( BCPInputStream input = new BCPInputStream( new TrickleStream( stream.ToArray() ) ) )
			{
				Assert.Equal( Hex( first ), Hex( input.ReadNextBCPPacket() ) );
				Assert.Equal( 300, input.ReadNextBCPPacket().GetPayload().Length );
				IntelliTraxPacketParser parser = new IntelliTraxPacketParser( input.ReadNextBCPPacket() );
				Assert.Equal( CommandFactory.DAS_GET_INSTRUMENT_TYPE, parser.GetCommandID() );
				// The stream ends exactly on a frame boundary. The first Read returns 0, so the
				// result is null rather than an exception.
				Assert.Null( input.ReadNextBCPPacket() );
			}
		}

		[Fact]
		public void AFrameCutShortThrows()
		{
			// One byte short inside the payload: ReadFully gets 0 from Read and throws.
			byte[] frame = CommandFactory.CreateMoveXMotorPacket( 1f ).GetPacket();
			using ( BCPInputStream input = new BCPInputStream( new MemoryStream( frame, 0, frame.Length - 1 ) ) )
				Assert.Throws<EndOfStreamException>( () => input.ReadNextBCPPacket() );
			// Only one length byte: the first Read returns 1, so ReadFully asks for the second
			// byte and hits the end of the stream.
			using ( BCPInputStream input = new BCPInputStream( new MemoryStream( frame, 0, 1 ) ) )
				Assert.Throws<EndOfStreamException>( () => input.ReadNextBCPPacket() );
		}

		[Fact]
		public void FlaggedPacketIsReadBackWithItsFlags()
		{
			// An asynchronous reply: the solicitation bit is not part of the command id.
			IntelliTraxPacketParser parser = Read( new BCPPacketIntelliTrax( 0x0068, EPayloadType.STATION,
				EPayloadSolicition.ASYNCHRONOUS, EPayloadStatus.RESPONSE_FINISHED_SUCCESS, new byte[] { 2 } ) );
			// The STATION type sets the top two bits to 10, so 0x0068 reads back as 0x8068. The
			// ASYNCHRONOUS flag comes back through GetPayloadSolicition instead.
			Assert.Equal( 0x8068, parser.GetCommandID() );
			Assert.Equal( EPayloadType.STATION, parser.GetPayloadType() );
			Assert.Equal( EPayloadSolicition.ASYNCHRONOUS, parser.GetPayloadSolicition() );
			Assert.Equal( EPayloadStatus.RESPONSE_FINISHED_SUCCESS, parser.GetPayloadStatus() );
			Assert.Equal( EInstrType.DAS_SPECTRAL_DATA_ID, new InstrumentTypeResponseParser( parser ).GetInstrumentType() );
		}

		[Fact]
		public void DecodesAPacketAndItsErrorCodes()
		{
			// 0x4063 has top bits 01, which Reply maps to TRACKING. A reply that is not an error
			// yields no error codes.
			IntelliTraxPacketParser parser = Read( Reply( 0x4063, EPayloadStatus.RESPONSE_PROCESS, 0xAB, 0xCD ) );
			Assert.Equal( 0x4063, parser.GetCommandID() );
			Assert.Equal( EPayloadType.TRACKING, parser.GetPayloadType() );
			Assert.Equal( EPayloadSolicition.DIRECT, parser.GetPayloadSolicition() );
			Assert.Equal( EPayloadStatus.RESPONSE_PROCESS, parser.GetPayloadStatus() );
			Assert.Equal( "AB-CD", Hex( parser.GetPayload() ) );
			Assert.Empty( parser.GetErrorCodes() );

			// An error payload is a count word followed by that many code words, high byte first.
			parser = Read( Reply( 0x8050, EPayloadStatus.RESPONSE_ERROR, 0x00, 0x02, 0x12, 0x34, 0x56, 0x78 ) );
			Assert.Equal( new ushort[] { 0x1234, 0x5678 }, parser.GetErrorCodes() );
			Assert.Equal( "Command [8050] Location [STATION] Solicition [DIRECT] Status [RESPONSE_ERROR] Error[0] = 0x1234 Error[1] = 0x5678",
				parser.ToString() );
		}

		[Fact]
		public void ErrorCountIsCappedByTheCodesPresent()
		{
			// The count says 5, but only two words follow. The parser returns just the two present
			// instead of throwing.
			IntelliTraxPacketParser parser = Read( Reply( 0x8050, EPayloadStatus.RESPONSE_ERROR, 0x00, 0x05, 0x12, 0x34, 0x56, 0x78 ) );
			Assert.Equal( new ushort[] { 0x1234, 0x5678 }, parser.GetErrorCodes() );
			Assert.EndsWith( "Error[0] = 0x1234 Error[1] = 0x5678", parser.ToString() );
		}

		[Fact]
		public void PacketWithoutCommandIsRefused()
		{
			Assert.Throws<ArgumentNullException>( () => new IntelliTraxPacketParser( null ) );
			// A one-byte payload cannot hold the 16-bit command word, so it is refused with
			// ArgumentException.
			Assert.Throws<ArgumentException>( () => Read( new BCPPacket( new byte[] { 0x80 } ) ) );
		}

		[Fact]
		public void ReaderStopsAtTheFinishedCommandAndCopiesWhatItReturns()
		{
			BCPPacket status = Reply( CommandFactory.IO_STATUS, EPayloadStatus.RESPONSE_PROCESS, 1 );
			BCPPacket data = Reply( 0x0001, EPayloadStatus.RESPONSE_PROCESS, 7 );
			BCPPacket done = Reply( CommandFactory.MEASURE_COMMAND, EPayloadStatus.RESPONSE_FINISHED_SUCCESS );
			BCPPacket after = Reply( CommandFactory.IO_STATUS, EPayloadStatus.RESPONSE_PROCESS, 2 );

			MemoryStream copy = new MemoryStream();
			IntelliTraxPacketParserReader reader = Reader( Stream( status, data, done, after ) );
			// With the flag set, IO_STATUS packets are dropped from both the result and the copy.
			// The copy receives the other frames with their length prefixes. Reading stops at
			// MEASURE_COMMAND (0x8050) with RESPONSE_FINISHED_SUCCESS.
			IntelliTraxPacketParser[] parsers = reader.ReadPacketParser( CommandFactory.MEASURE_COMMAND, true, copy );
			Assert.Equal( new ushort[] { 0x0001, 0x8050 }, Array.ConvertAll( parsers, p => p.GetCommandID() ) );
			Assert.Equal( Hex( Stream( data, done ).ToArray() ), Hex( copy.ToArray() ) );
			// The packet after the finished one is left for the next read.
			Assert.Equal( 0x8060, reader.ReadPacketParser( CommandFactory.MEASURE_COMMAND )[0].GetCommandID() );

			// Without the flag the status packet is returned too.
			Assert.Equal( 3, Reader( Stream( status, data, done ) ).ReadPacketParser( CommandFactory.MEASURE_COMMAND ).Length );
		}

		[Fact]
		public void ReaderEndsOnAnErrorOrAtTheEndOfTheStream()
		{
			// An error status on the awaited command ends the read just as finishing does, so the
			// later packet is left unread.
			BCPPacket failed = Reply( CommandFactory.MEASURE_COMMAND, EPayloadStatus.RESPONSE_ERROR, 0, 1, 0, 9 );
			BCPPacket later = Reply( 0x0001, EPayloadStatus.RESPONSE_PROCESS, 7 );
			Assert.Single( Reader( Stream( failed, later ) ).ReadPacketParser( CommandFactory.MEASURE_COMMAND ) );
			// A processing packet of the awaited command does not end the read.
			BCPPacket busy = Reply( CommandFactory.MEASURE_COMMAND, EPayloadStatus.RESPONSE_PROCESS );
			// Two parsers come back, busy and later, and the read ends because the stream ends.
			Assert.Equal( 2, Reader( Stream( busy, later ) ).ReadPacketParser( CommandFactory.MEASURE_COMMAND ).Length );
		}

		[Fact]
		public void ThreadedReaderReturnsThePacketsOrTimesOut()
		{
			BCPPacket done = Reply( CommandFactory.GETDASINFO_COMMAND, EPayloadStatus.RESPONSE_FINISHED_SUCCESS, 2 );
			ThreadedIntelliTraxPacketParserReader threaded = new ThreadedIntelliTraxPacketParserReader( Reader( Stream( done ) ) );
			// A finished reply that arrives within 5000 ms is returned just as the plain reader
			// returns it.
			Assert.Equal( 0x8068, threaded.ReadPacketParser( CommandFactory.GETDASINFO_COMMAND, 5000 )[0].GetCommandID() );

			threaded = new ThreadedIntelliTraxPacketParserReader( Reader( new SilentStream() ) );
			// SilentStream never answers, so after 200 ms the threaded reader throws an
			// ApplicationException with the message "Read Timeout".
			ApplicationException e = Assert.Throws<ApplicationException>( () => threaded.ReadPacketParser( CommandFactory.GETDASINFO_COMMAND, 200 ) );
			Assert.Equal( "Read Timeout", e.Message );
		}

		[Fact]
		public void UtilityReadsTheCommandOfOneFramedPacketOnly()
		{
			IntelliTraxPacketParserUtility utility = new IntelliTraxPacketParserUtility();
			BCPPacket status = Reply( CommandFactory.IO_STATUS, EPayloadStatus.RESPONSE_PROCESS, 1 );
			// The utility takes the bytes of one whole frame, length prefix included, and returns
			// its command word. A buffer holding two frames throws ApplicationException.
			Assert.Equal( 0x8060, utility.GetSingleIntelliTraxCommandID( status.GetPacket() ) );
			Assert.Throws<ApplicationException>( () => utility.GetSingleIntelliTraxCommandID( Stream( status, status ).ToArray() ) );
		}
	}
}
