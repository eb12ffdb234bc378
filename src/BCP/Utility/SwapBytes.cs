using System;

namespace AlraLio.BCP.Utility
{
	/// <summary>
	/// Reverses the byte order of a value, to turn host order into the high-byte-first order of
	/// the wire and back.
	/// </summary>
	public class SwapBytes
	{
		public static ushort Swap( ushort us )
		{
			return (ushort) ( ( us >> 8 ) | ( us << 8 ) );
		}

		public static short Swap( short s )
		{
			return (short) Swap( (ushort) s );
		}

		public static uint Swap( uint ui )
		{
			return ( (uint) Swap( (ushort) ui ) << 16 ) | Swap( (ushort) ( ui >> 16 ) );
		}

		public static ulong Swap( ulong ul )
		{
			return ( (ulong) Swap( (uint) ul ) << 32 ) | Swap( (uint) ( ul >> 32 ) );
		}

		/// <summary>
		/// Reverses the bytes of the float's bit pattern, as Swap(uint) does for the same bits.
		/// </summary>
		public static float Swap( float f )
		{
			return BitConverter.ToSingle( Swap( BitConverter.GetBytes( f ) ), 0 );
		}

		/// <summary>
		/// retrieves a copy of the bytes in reverse order
		/// </summary>
		public static byte[] Swap( byte[] bytes )
		{
			byte[] swapped = (byte[]) bytes.Clone();
			Array.Reverse( swapped );
			return swapped;
		}
	}
}
