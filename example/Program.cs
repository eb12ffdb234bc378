using System;
using System.IO;

using AlraLio.BCP;
using AlraLio.IntelliTraxBCP.Commands;
using AlraLio.IntelliTraxBCP.Interpolation;

namespace AlraLio.IntelliTraxBCP.Example
{
	/// <summary>
	/// A caller's use of the library: the request it would write to the instrument, then the
	/// replies read from a file that stands for the instrument's reply stream.
	/// </summary>
	class Program
	{
		static int Main( string[] args )
		{
			if ( args.Length != 1 )
			{
				Console.WriteLine( "usage: mono Example.exe REPLY_FILE" );
				return 1;
			}

			byte[] request = CommandFactory.CreateInstrumentTypePacket().GetPacket();
			Console.WriteLine( "Instrument type request for port {0}: {1}", InstrumentConsts.PORT_NUMBER, BitConverter.ToString( request ) );

			using ( BCPInputStream input = new BCPInputStream( File.OpenRead( args[0] ) ) )
			{
				ThreadedIntelliTraxPacketParserReader reader =
					new ThreadedIntelliTraxPacketParserReader( new IntelliTraxPacketParserReader( input ) );
				IntelliTraxPacketParser[] parsers;

				// A read ends when a measurement finishes or the file ends; an empty one, at the end.
				while ( ( parsers = reader.ReadPacketParser( CommandFactory.MEASURE_COMMAND, 5000 ) ).Length > 0 )
					foreach ( IntelliTraxPacketParser parser in parsers )
						Print( parser );
			}
			return 0;
		}

		static void Print( IntelliTraxPacketParser parser )
		{
			Console.WriteLine( parser );
			if ( !SpectralDensityResponseParser.IsSpectralDensityResponseCommand( parser.GetCommandID() ) )
				return;

			double[] refls = new SpectralDensityResponseParser( parser ).GetRefls();
			double[] rebuilt = ReflConverter.GetDefaultReflConverter().GetInterpolatedReflectances( refls );
			Console.WriteLine( "  reflectances 400-700 nm: {0}", string.Join( " ", refls ) );
			Console.WriteLine( "  rebuilt 650, 670, 690 nm: {0:F2} {1:F2} {2:F2}", rebuilt[25], rebuilt[27], rebuilt[29] );
		}
	}
}
