/*
 * Checks the payloads CommandFactory builds, byte by byte, against hex strings from
 * BitConverter.ToString; Wire.Hex reads the payload only, without the length frame. Each payload
 * starts with the 16-bit command word, high byte first. The tests then pin each field's offset,
 * scale and byte order, the fixed sizes of array and text fields, and the ArgumentException thrown
 * for wrong array lengths. Fixed-point values show up scaled, so 400 becomes 0x0FA0 (4000) and
 * 12.34 becomes 0x04D2 (1234). Floats go as IEEE single-precision bytes, high byte first.
 */
using System;
using AlraLio.BCP;
using AlraLio.IntelliTraxBCP.Commands;
using Xunit;
using static AlraLio.IntelliTraxBCP.Tests.Wire;

namespace AlraLio.IntelliTraxBCP.Tests
{
	public class CommandFactoryTests
	{
		/// <summary>
		/// Builds an array of iLength copies of f, for array arguments whose length the factory
		/// checks: 31 wavelengths, or 21 plaque or card values.
		/// </summary>
		private static float[] Filled( int iLength, float f )
		{
			float[] values = new float[ iLength ];
			for ( int i = 0; i < iLength; i++ )
				values[i] = f;
			return values;
		}

		[Fact]
		public void DasPacketsPutCommandAndDataAtTheirOffsets()
		{
			// Commands without data give a two-byte payload. Passing a value to
			// CreateInstrumentTypePacket switches it to command 0x00A9, the same packet the set
			// variant builds, with the value as one byte.
			Assert.Equal( "80-44", Hex( CommandFactory.CreateGenericPacket( CommandFactory.CLEAR_ERROR_STATE_COMMAND ) ) );
			Assert.Equal( "00-A8", Hex( CommandFactory.CreateInstrumentTypePacket() ) );
			Assert.Equal( "00-A9-02", Hex( CommandFactory.CreateInstrumentTypePacket( 2 ) ) );
			Assert.Equal( "00-A9-02", Hex( CommandFactory.CreateSetInstrumentTypePacket( 2 ) ) );
			Assert.Equal( "00-81", Hex( CommandFactory.CreateReadCenterWavelengthsPacket() ) );
			Assert.Equal( "00-AC", Hex( CommandFactory.CreateGetCalPlaquePacket() ) );
			Assert.Equal( "00-91", Hex( CommandFactory.CreateReadCalCardPacket() ) );
			Assert.Equal( "00-AA", Hex( CommandFactory.CreateCalTimePacket() ) );
			// The 64-bit time is appended as eight bytes, high byte first.
			Assert.Equal( "00-AB-01-02-03-04-05-06-07-08", Hex( CommandFactory.CreateCalTimePacket( 0x0102030405060708 ) ) );
			// The ORed option flags give one byte (03) and the step gives a second byte (06).
			Assert.Equal( "00-30-03-06", Hex( CommandFactory.CreateDasCalibratePacket(
				EDasCalOption.SKIP_CAL_SANITY_CHECK | EDasCalOption.STORE_WHITE_LAMP_STRENGTHS, EDasCalStep.CAL_WHITE ) ) );

			// Every value is 400 except the last, so the first and last slots can be told apart:
			// 400 gives 0x0FA0 and 700 gives 0x1B58, ten times the value.
			float[] cwls = Filled( 31, 400f );
			cwls[30] = 700f;
			BCPPacket p = CommandFactory.CreateWriteCenterWavelengthsPacket( cwls, 0x1234 );
			// 66 = 2 command bytes + 31 × 2 wavelength bytes + the 2-byte trailing word. Offset 62
			// holds the last wavelength, followed by 0x1234.
			Assert.Equal( 66, p.GetPayload().Length );
			Assert.Equal( "00-80-0F-A0", Hex( p, 0, 4 ) );
			Assert.Equal( "1B-58-12-34", Hex( p, 62, 4 ) );

			// 126 = 2 + 62 + 62. Here 12.34 becomes 1234 but 400 becomes 4000, so the two arrays
			// use different scales; offset 62 is where the first array ends and the second begins.
			p = CommandFactory.CreateTestLaGrangePacket( Filled( 31, 12.34f ), Filled( 31, 400f ) );
			Assert.Equal( 126, p.GetPayload().Length );
			Assert.Equal( "00-50-04-D2", Hex( p, 0, 4 ) );
			Assert.Equal( "04-D2-0F-A0", Hex( p, 62, 4 ) );

			// 59 = 2 + 21 × 2 + a 15-byte serial field, and 50 becomes 0x1388 (5000). A null
			// serial fills the field with 0xFF, while "SN1" is written in ASCII with a zero
			// terminator starting at offset 44.
			p = CommandFactory.CreateSetCalPlaquePacket( Filled( 21, 50f ), null );
			Assert.Equal( 59, p.GetPayload().Length );
			Assert.Equal( "00-AD-13-88", Hex( p, 0, 4 ) );
			Assert.Equal( "13-88-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF-FF", Hex( p, 42, 17 ) );
			Assert.Equal( "53-4E-31-00", Hex( CommandFactory.CreateSetCalPlaquePacket( Filled( 21, 50f ), "SN1" ), 44, 4 ) );

			// The 21 values start at offset 2 (90 gives 9000), the next 21 at 44 (1 gives 100),
			// the word 0x0102 sits at 86 and a zero byte at 88. The remaining bytes up to 101 are
			// not checked.
			p = CommandFactory.CreateWriteCalCardPacket( Filled( 21, 90f ), Filled( 21, 1f ), 0x0102 );
			Assert.Equal( 101, p.GetPayload().Length );
			Assert.Equal( "00-90-23-28", Hex( p, 0, 4 ) );
			Assert.Equal( "23-28-00-64", Hex( p, 42, 4 ) );
			Assert.Equal( "00-64-01-02-00", Hex( p, 84, 5 ) );

			// The serial goes at offset 2 with a zero terminator, inside a 33-byte field, giving
			// 35 bytes.
			p = CommandFactory.CreateDASSetSerialNumPacket( "AB" );
			Assert.Equal( 35, p.GetPayload().Length );
			Assert.Equal( "00-AF-41-42-00", Hex( p, 0, 5 ) );
		}

		[Fact]
		public void WrongArrayLengthsAreRefused()
		{
			// Wavelength arrays need 31 entries, plaque and card arrays 21, and paired arrays
			// equal lengths. A 15-character serial is refused for the 15-byte plaque field.
			Assert.Throws<ArgumentException>( () => CommandFactory.CreateWriteCenterWavelengthsPacket( new float[30], 1 ) );
			Assert.Throws<ArgumentException>( () => CommandFactory.CreateTestLaGrangePacket( new float[31], new float[32] ) );
			Assert.Throws<ArgumentException>( () => CommandFactory.CreateSetCalPlaquePacket( new float[20], null ) );
			Assert.Throws<ArgumentException>( () => CommandFactory.CreateSetCalPlaquePacket( new float[21], "123456789012345" ) );
			Assert.Throws<ArgumentException>( () => CommandFactory.CreateWriteCalCardPacket( new float[21], new float[22], 1 ) );
			// A null step array for a profile measurement surfaces as a NullReferenceException,
			// not an ArgumentException.
			Assert.Throws<NullReferenceException>( () => CommandFactory.CreateProfileMeasurementPacket( 1f, 1f, null ) );
		}

		[Fact]
		public void StationPacketsKeepFieldOrderAndPadding()
		{
			// The name is 32 characters ending in X, so the test can see whether the last
			// character survives.
			string strName = new string( 'N', 31 ) + "X";
			// 84 = 2 + a 33-byte serial field + four 4-byte addresses + 1 flag byte + a 32-byte
			// name.
			BCPPacket p = CommandFactory.CreateSetNetworkConfigPacket( "SN1", strName, "192.168.1.10", "255.255.255.0", "10.0.0.2", "192.168.1.1", true );
			Assert.Equal( 84, p.GetPayload().Length );
			Assert.Equal( "80-32-53-4E-31-00", Hex( p, 0, 6 ) );
			Assert.Equal( "00-C0-A8-01-0A-FF-FF-FF-00-0A-00-00-02-C0-A8-01-01-01-4E", Hex( p, 34, 19 ) );
			// The name field is 32 bytes with no terminator, so the 32nd character is kept.
			Assert.Equal( "4E-58", Hex( p, 82, 2 ) );

			Assert.Equal( "80-38-01-02-03-04-05-06-07-08", Hex( CommandFactory.CreateWhiteCalPacket( 0x0102030405060708 ) ) );

			// Two 33-byte serial fields, old then new: 2 + 33 + 33 = 68.
			p = CommandFactory.CreateStationSetSerialNumPacket( "OLD", "NEW" );
			Assert.Equal( 68, p.GetPayload().Length );
			Assert.Equal( "80-37-4F-4C-44-00", Hex( p, 0, 6 ) );
			Assert.Equal( "00-4E-45-57-00", Hex( p, 34, 5 ) );
		}

		[Fact]
		public void MeasurementPacketsLayOutTheirValues()
		{
			// The 5 mm preset must match this explicit call byte for byte.
			BCPPacket p = CommandFactory.Create5mmMeasurementPacket();
			Assert.Equal( Hex( CommandFactory.CreateStartMeasurementPacket( 1, 0f, 16, 75, 150f, 5f, 0f ) ), Hex( p ) );
			// Layout: ushort 1, float 0, ushort 16, ushort 75, then floats 150 (43-16-00-00), 5
			// and 0, all high byte first.
			Assert.Equal( "80-50-00-01-00-00-00-00-00-10-00-4B-43-16-00-00-40-A0-00-00-00-00-00-00", Hex( p ) );

			CommandFactory.XYColorbarDef_t bar = new CommandFactory.XYColorbarDef_t();
			bar.Size = 16;
			bar.WheelSpeed = 75;
			bar.ScanSpeed = 2f;
			bar.Pos1.x = 1; bar.Pos1.y = 2; bar.Pos2.x = 3; bar.Pos2.y = 4;
			// The command, a bar count of 00-01 and the float 100 come first. The single 16-byte
			// bar follows: size, wheel speed, float scan speed and four ushort coordinates.
			p = CommandFactory.CreateXYMeasurementPacket( 100f, bar );
			Assert.Equal( "80-53-00-01-42-C8-00-00-00-10-00-4B-40-00-00-00-00-01-00-02-00-03-00-04", Hex( p ) );
			// With two bars the payload is 8 header bytes + 2 × 16 = 40. The count at offset 2
			// reads 2, and the second bar starts at offset 24.
			p = CommandFactory.CreateXYMeasurementPacket( 100f, new CommandFactory.XYColorbarDef_t[] { bar, bar } );
			Assert.Equal( 40, p.GetPayload().Length );
			Assert.Equal( "00-02", Hex( p, 2, 2 ) );
			Assert.Equal( "00-10-00-4B-40-00-00-00-00-01-00-02-00-03-00-04", Hex( p, 24, 16 ) );

			// Profile layout: floats 1 and 20, then the step count as four bytes (00-00-00-03),
			// then each step as a float.
			Assert.Equal( "80-51-3F-80-00-00-41-A0-00-00-00-03-40-A0-00-00-41-20-00-00-40-A0-00-00",
				Hex( CommandFactory.CreateProfileMeasurementPacket( 1f, 20f, new float[] { 5f, 10f, 5f } ) ) );
		}

		[Fact]
		public void TrackingAndMotionPacketsScaleAndSwapPositions()
		{
			// Three ushorts come first, then the fourth argument as a single byte, then 0x1234;
			// 300 gives 01-2C.
			Assert.Equal( "40-63-00-04-01-2C-00-06-02-12-34", Hex( CommandFactory.CreateTrackSheetPacket( 4, 300, 6, 2, 0x1234 ) ) );
			// The X move is in tenths (12.34 gives 123). The Y move is a signed word in hundredths
			// (-1.5 gives -150, or FF-6A).
			Assert.Equal( "40-40-00-7B", Hex( CommandFactory.CreateMoveXMotorPacket( 12.34f ) ) );
			Assert.Equal( "40-20-FF-6A", Hex( CommandFactory.CreateMoveYMotorPacket( -1.5f ) ) );
			// After the edge option byte 03, the first distance is scaled by ten (10 gives 100)
			// and the second by a hundred (2 gives 200).
			Assert.Equal( "40-92-03-00-64-00-C8", Hex( CommandFactory.CreateMoveRelativeToSheetEdgePacket( ERelativeToSheetEdge.PRIOR_EDGE_REL_OPTICS, 10f, 2f ) ) );
			// 2.1f * 100 is a little under 210 in float arithmetic.
			Assert.Equal( "40-20-00-D2", Hex( CommandFactory.CreateMoveYMotorPacket( 2.1f ) ) );
			// The second distance sits at offset 5 and is rounded the same way as the Y move.
			Assert.Equal( "00-D2", Hex( CommandFactory.CreateMoveRelativeToSheetEdgePacket( ERelativeToSheetEdge.PRIOR_EDGE_REL_OPTICS, 10f, 2.1f ), 5, 2 ) );
			Assert.Equal( "40-91", Hex( CommandFactory.CreateYPixelStepAlignmentPacket() ) );
			// The optional argument is appended as a signed 16-bit word, so -1 gives FF-FF.
			// Without it the payload is only the command.
			Assert.Equal( "40-91-FF-FF", Hex( CommandFactory.CreateYPixelStepAlignmentPacket( -1 ) ) );
			Assert.Equal( "40-94", Hex( CommandFactory.CreatePaperStopPacket() ) );
			Assert.Equal( "40-94-01-2C", Hex( CommandFactory.CreatePaperStopPacket( 300 ) ) );
		}

		[Fact]
		public void NcisAndTrackingBoardPacketsFollowTheirLayouts()
		{
			// The bool goes as one byte; the get variant carries no data.
			Assert.Equal( "40-BA-01", Hex( CommandFactory.CreateSetNCISHeadRemovedStatusPacket( true ) ) );
			Assert.Equal( "40-BA", Hex( CommandFactory.CreateGetNCISHeadRemovedStatusPacket() ) );
			// Dump frames carries the frame-count word, the bool byte and the format byte. The
			// illumination byte is added only when one is passed.
			Assert.Equal( "40-AA-01-02-01-03-04", Hex( CommandFactory.CreateNCISDumpFramesPacket( 0x0102, true, ENcisDumpFmt.EDGE, ENcisIllum.BLUE ) ) );
			Assert.Equal( "40-AA-01-02-00-01", Hex( CommandFactory.CreateNCISDumpFramesPacket( 0x0102, false, ENcisDumpFmt.BINARY ) ) );
			// Collect scan data carries a bool byte, a word and an optional illumination byte.
			Assert.Equal( "40-BB-01-05-06", Hex( CommandFactory.CreateNCISCollectScanDataPacket( true, 0x0506 ) ) );
			Assert.Equal( "40-BB-00-05-06-07", Hex( CommandFactory.CreateNCISCollectScanDataPacket( false, 0x0506, ENcisIllum.DEFAULT ) ) );
			// These serial payloads are not padded, unlike the DAS serial: just the ASCII text and
			// a zero terminator.
			Assert.Equal( "40-B1-41-42-00", Hex( CommandFactory.CreateTrackingSetSerialNumPacket( "AB" ) ) );
			Assert.Equal( "40-B8-41-42-00", Hex( CommandFactory.CreateTrackingNCISSetSerialNumPacket( "AB" ) ) );
		}
	}
}
