using System;
using System.Net;

namespace AlraLio.BCP.Utility
{
	/// <summary>
	/// Converts values to and from their bytes in host order; SwapBytes turns those into the
	/// high-byte-first order of the wire.
	/// </summary>
	public class ByteFormatter
	{
		public static byte[] GetBytes( ushort us )
		{
			return BitConverter.GetBytes( us );
		}

		public static byte[] GetBytes( short s )
		{
			return BitConverter.GetBytes( s );
		}

		public static byte[] GetBytes( uint ui )
		{
			return BitConverter.GetBytes( ui );
		}

		public static byte[] GetBytes( ulong ul )
		{
			return BitConverter.GetBytes( ul );
		}

		public static byte[] GetBytes( float f )
		{
			return BitConverter.GetBytes( f );
		}

		/// <summary>
		/// retrieves the ushort whose host-order bytes are b[0] and b[1]
		/// </summary>
		public static ushort GetUShort( byte[] b )
		{
			return BitConverter.ToUInt16( b, 0 );
		}

		public static ushort GetUShort( byte b0, byte b1 )
		{
			return GetUShort( new byte[] { b0, b1 } );
		}

		public static short GetShort( byte[] b )
		{
			return BitConverter.ToInt16( b, 0 );
		}

		/// <summary>
		/// retrieves the fixed-point word made of hi and lo, scaled by precision
		/// </summary>
		public static double GetDoubleFixedPt( double precision, byte hi, byte lo )
		{
			return ( ( hi << 8 ) | lo ) * precision;
		}

		/// <summary>
		/// retrieves value / precision, rounded to the nearest whole number, as numBytes
		/// host-order bytes; 400.0 at precision 0.1 gives 4000.
		/// </summary>
		public static byte[] GetBytesFixedPt( float value, float precision, int numBytes )
		{
			long lFixed = (long) Math.Round( (double) value / precision );
			byte[] bytes = new byte[ numBytes ];

			for ( int i = 0; i < numBytes; i++ )
				bytes[ BitConverter.IsLittleEndian ? i : numBytes - 1 - i ] = (byte) ( lFixed >> ( 8 * i ) );
			return bytes;
		}

		/// <summary>
		/// retrieves the four octets of a dotted IPv4 address, in written order
		/// </summary>
		public static byte[] GetIPOctets( string strAddress )
		{
			return IPAddress.Parse( strAddress ).GetAddressBytes();
		}
	}
}
