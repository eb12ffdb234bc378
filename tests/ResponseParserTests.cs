/*
 * Checks the typed response parsers built on IntelliTraxPacketParser. Each constructor checks the
 * reply's command and payload length and throws ArgumentException on a mismatch; getters then
 * decode fixed fields. Wire.Parse frames a successful reply and reads it back, so every parser
 * sees the bytes as they come off the wire. Numeric fields are mostly 16-bit words in hundredths.
 * The spectral reply also reorders its 31 readings into wavelength order and can be decrypted with
 * a 32-bit password.
 */
using System;
using AlraLio.IntelliTraxBCP.Commands;
using AlraLio.IntelliTraxBCP.Utility;
using Xunit;
using static AlraLio.IntelliTraxBCP.Tests.Wire;

namespace AlraLio.IntelliTraxBCP.Tests
{
	public class ResponseParserTests
	{
		[Fact]
		public void IdentityRepliesGiveTheirTypeByte()
		{
			// Each identity parser returns its single payload byte as an enum or a number.
			// GetDASDataResponseParser also accepts an empty payload and then reports 0.
			Assert.Equal( EInstrType.DAS_DENSITY_DATA_ID, new InstrumentTypeResponseParser( Parse( 0x8068, 1 ) ).GetInstrumentType() );
			Assert.Equal( EOpticsTypeRespond.DP, new OpticsTypeResponseParser( Parse( 0x00b0, 3 ) ).GetOpticsType() );
			Assert.Equal( 2, new GetDASDataResponseParser( Parse( 0x8068, 2 ) ).GetDASDataType() );
			Assert.Equal( 0, new GetDASDataResponseParser( Parse( 0x8068 ) ).GetDASDataType() );
			Assert.Equal( 1, new GetDASInstrumentTypeResponseParser( Parse( 0x00a8, 1 ) ).GetDASDataType() );
		}

		[Fact]
		public void RepliesOfAnotherCommandOrLengthAreRefused()
		{
			// Each parser accepts only its own command: 0x8068 for instrument type and DAS data,
			// 0x00b0 for optics, 0x00a8 for DAS instrument type, 0x8067 for the password.
			Assert.Throws<ArgumentException>( () => new InstrumentTypeResponseParser( Parse( 0x00b0, 1 ) ) );
			Assert.Throws<ArgumentException>( () => new OpticsTypeResponseParser( Parse( 0x8068, 1 ) ) );
			Assert.Throws<ArgumentException>( () => new GetDASDataResponseParser( Parse( 0x00a8, 1 ) ) );
			// Payload length is checked too: DAS data and DAS instrument type refuse two bytes,
			// and the password refuses three.
			Assert.Throws<ArgumentException>( () => new GetDASDataResponseParser( Parse( 0x8068, 1, 2 ) ) );
			Assert.Throws<ArgumentException>( () => new GetDASInstrumentTypeResponseParser( Parse( 0x8068, 1 ) ) );
			Assert.Throws<ArgumentException>( () => new GetDASInstrumentTypeResponseParser( Parse( 0x00a8, 1, 2 ) ) );
			Assert.Throws<ArgumentException>( () => new GetPasswordDataResponseParser( Parse( 0x8068, 1, 2, 3, 4 ) ) );
			Assert.Throws<ArgumentException>( () => new GetPasswordDataResponseParser( Parse( 0x8067, 1, 2, 3 ) ) );
			// A 73-byte spectral payload is refused under command 0x0003; the tests below use
			// 0x0001 and 0x0002.
			Assert.Throws<ArgumentException>( () => new SpectralDensityResponseParser( Parse( 0x0003, new byte[73] ) ) );
			// The sheet-edge payload has the right length, but edge byte 2 is refused. Edge
			// offsets need 0x8080, not 0x8052, and track sheet needs 0x4063, not 0x8063.
			Assert.Throws<ArgumentException>( () => new SheetEdgeResponseParser( Parse( 0x8052, 2, 0, 0, 0, 0 ) ) );
			Assert.Throws<ArgumentException>( () => new EdgeOffsetResponseParser( Parse( 0x8052, new byte[37] ) ) );
			Assert.Throws<ArgumentException>( () => new GetTrackSheetResponseParser( Parse( 0x8063, 0, 0x21 ) ) );
			Assert.Throws<ArgumentNullException>( () => new GetDASDataResponseParser( null ) );
		}

		[Fact]
		public void PasswordReplyGivesCipherAndPassword()
		{
			// The four bytes form 0x12345678, high byte first. GetPasswordData XORs that cipher
			// with the fixed constant shown in the assertion.
			GetPasswordDataResponseParser parser = new GetPasswordDataResponseParser( Parse( 0x8067, 0x12, 0x34, 0x56, 0x78 ) );
			Assert.Equal( 0x12345678u, parser.GetCipherPasswordData() );
			Assert.Equal( 0x12345678u ^ 3383572726u, parser.GetPasswordData() );
		}

		/// <summary>
		/// A spectral reply whose reading at wavelength 400 + 10 k is k + 0.05; on the wire the
		/// readings run 700, 680 ... 400, then 690, 670 ... 410.
		/// </summary>
		private static byte[] SpectralPayload( uint uiPassword, byte byFilter )
		{
			// 73 bytes: 31 reading words at offsets 0-61, then 11 tail bytes at 62-72.
			byte[] payload = new byte[73];
			for ( int j = 0; j < 31; j++ )
			{
				// j from 0 to 15 maps to k = 30, 28 … 0, and j from 16 to 30 maps to k = 29, 27 …
				// 1; for example, j = 16 gives k = 29, which is 690 nm.
				int k = j < 16 ? 30 - 2 * j : 29 - 2 * ( j - 16 );
				// Reading k is stored as k × 100 + 5 hundredths, XORed with the password's high
				// half at even j and its low half at odd j. A zero password leaves the words
				// plain.
				int iWord = ( k * 100 + 5 ) ^ (int) ( ( j & 1 ) == 1 ? uiPassword & 0xffff : uiPassword >> 16 );
				payload[2 * j] = (byte) ( iWord >> 8 );
				payload[2 * j + 1] = (byte) iWord;
			}
			// Tail fields: 0x04E2 = 1250 gives a first X of 12.50, 0x00C8 = 200 gives a first Y of
			// 2.00, and 0x2710 = 10000 gives a last X of 100.00. 0xFFFF is read unsigned as a last
			// Y of 655.35. Then come wheel revolution 7 and the filter byte at offset 72.
			byte[] tail = { 0x04, 0xE2, 0x00, 0xC8, 0x27, 0x10, 0xFF, 0xFF, 0x00, 0x07, byFilter };
			tail.CopyTo( payload, 62 );
			return payload;
		}

		[Fact]
		public void SpectralReplyGivesReflectancesInWavelengthOrder()
		{
			SpectralDensityResponseParser parser = new SpectralDensityResponseParser( Parse( 0x0002, SpectralPayload( 0, 2 ) ) );
			for ( int k = 0; k < 31; k++ )
				Assert.Equal( k + 0.05, parser.GetRefls()[k], 9 );
			// The original order starts with the first word on the wire, the 700 nm reading.
			Assert.Equal( 30.05, parser.GetOriginalOrderedRefls()[0], 9 );
			Assert.Equal( 12.50, parser.GetFirstXPos(), 9 );
			Assert.Equal( 2.00, parser.GetFirstYPos(), 9 );
			Assert.Equal( 100.00, parser.GetLastXPos(), 9 );
			Assert.Equal( 655.35, parser.GetLastYPos(), 9 );
			Assert.Equal( 7, parser.GetWheelRev() );
			Assert.Equal( 2, parser.GetFilterDataType() );
			// With the same payload, command 0x0002 is reported as DP and 0x0001 is not.
			Assert.True( parser.IsDP() );
			Assert.False( new SpectralDensityResponseParser( Parse( 0x0001, SpectralPayload( 0, 2 ) ) ).IsDP() );
		}

		[Fact]
		public void ReadingsAreDecryptedOnlyWhenTheFilterByteAsks()
		{
			const uint uiPassword = 0x11223344;
			// Setting ENCRYPTION_ENABLED in the filter byte makes the parser XOR each word with
			// the matching password half, giving back k + 0.05.
			byte[] payload = SpectralPayload( uiPassword, 2 | SpectralDensityResponseParser.ENCRYPTION_ENABLED );
			SpectralDensityResponseParser parser = new SpectralDensityResponseParser( Parse( 0x0001, payload ), uiPassword );
			for ( int k = 0; k < 31; k++ )
				Assert.Equal( k + 0.05, parser.GetRefls()[k], 9 );

			// With the flag cleared, the words stay as sent: index 30 is j = 0, which was XORed
			// with the high half 0x1122.
			payload[72] = 2;
			parser = new SpectralDensityResponseParser( Parse( 0x0001, payload ), uiPassword );
			Assert.Equal( ( ( 3005 ^ 0x1122 ) / 100.0 ), parser.GetRefls()[30], 9 );
		}

		[Fact]
		public void SheetPositionRepliesGiveEdgesPositionsAndOffsets()
		{
			// Edge byte 1 means TRAILING. These position words are low byte first, in tenths:
			// 2C-01 = 300 gives 30.0, and E8-03 = 1000 gives 10.0.
			SheetEdgeResponseParser edge = new SheetEdgeResponseParser( Parse( 0x8052, 1, 0x2C, 0x01, 0xE8, 0x03 ) );
			Assert.Equal( ESheetEdge.TRAILING, edge.GetSheetEdge() );
			Assert.Equal( 30.0, edge.GetXPos(), 9 );
			Assert.Equal( 10.0, edge.GetYPos(), 9 );

			byte[] offsets = new byte[37];
			// The offsets sit at bytes 33-36 as signed hundredths, high byte first: FF-38 = -200
			// gives -2.0, and 00-C8 gives 2.0.
			new byte[] { 0xFF, 0x38, 0x00, 0xC8 }.CopyTo( offsets, 33 );
			EdgeOffsetResponseParser offset = new EdgeOffsetResponseParser( Parse( 0x8080, offsets ) );
			Assert.Equal( -2.0, offset.GetXOffset(), 9 );
			Assert.Equal( 2.0, offset.GetYOffset(), 9 );

			// Response code 0x0028 is the leading edge. Its X and Y words, 300 and 200, are
			// returned unscaled as the start edge.
			GetTrackSheetResponseParser track = new GetTrackSheetResponseParser( Parse( 0x4063, 0x00, 0x28, 0x01, 0x2C, 0x00, 0xC8 ) );
			Assert.Equal( GetTrackSheetResponseParser.LEADING_SHEET_EDGE, track.GetResponseCode() );
			Assert.Equal( 300, track.GetXStartEdge() );
			Assert.Equal( 200, track.GetYStartEdge() );
			// Code 0x0029 fills the end edge instead, leaving the start edge at 0.
			track = new GetTrackSheetResponseParser( Parse( 0x4063, 0x00, 0x29, 0x01, 0x2C, 0x00, 0xC8 ) );
			Assert.Equal( 300, track.GetXEndEdge() );
			Assert.Equal( 200, track.GetYEndEdge() );
			Assert.Equal( 0, track.GetXStartEdge() );
			// Codes 0x21, 0x22 and 0x23 each raise one flag: started, tracking colour bar,
			// completed.
			Assert.True( new GetTrackSheetResponseParser( Parse( 0x4063, 0x00, 0x21 ) ).GetTrackSheetStartedFlag() );
			Assert.True( new GetTrackSheetResponseParser( Parse( 0x4063, 0x00, 0x22 ) ).GetTrackingColorBarFlag() );
			Assert.True( new GetTrackSheetResponseParser( Parse( 0x4063, 0x00, 0x23 ) ).GetTrackSheetCompletedFlag() );
		}

		[Fact]
		public void FixedPointValuesAreHundredths()
		{
			// Words are hundredths: 1234 gives 12.34 and signed -200 gives -2.0. Converting 1.239
			// back gives 123, so the third decimal is dropped rather than rounded up to 124.
			Assert.Equal( 12.34, IntelliTraxDataConverter.ConvertToIntelliTraxDouble( 1234 ), 9 );
			Assert.Equal( -2.0, IntelliTraxDataConverter.ConvertToIntelliTraxDoubleFromShort( -200 ), 9 );
			Assert.Equal( 123, IntelliTraxDataConverter.ConvertToIntelliTraxShort( 1.239 ) );
			// A stored value comes back whole, though 0.29 * 100 is a little under 29.
			Assert.Equal( 29, IntelliTraxDataConverter.ConvertToIntelliTraxShort( IntelliTraxDataConverter.ConvertToIntelliTraxDouble( 29 ) ) );
		}
	}
}
