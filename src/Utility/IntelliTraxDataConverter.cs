namespace AlraLio.IntelliTraxBCP.Utility
{
	/// <summary>
	/// IntelliTraxDataConverter is a helper class that
	/// converts IntelliTrax fixed point values to and from doubles.
	/// @since 3.09.05 all coordinates are multiplied by 100!!!!!!!
	/// </summary>
	public class IntelliTraxDataConverter
	{
		/// <summary>
		/// This method will take the fixed point value and convert it
		/// into a double.
		/// </summary>
		/// <param name="us"></param>
		/// <returns></returns>
		public static double ConvertToIntelliTraxDouble( ushort us )
		{
			// Fixed point with two decimals: 1234 becomes 12.34.
			return ( ( double ) us ) / 100.0 ;
		}
		public static double ConvertToIntelliTraxDoubleFromShort( short us )
		{
			return ( ( double ) us ) / 100.0 ;
		}

		public static short ConvertToIntelliTraxShort ( double d ) 
		{
			// The product is first rounded to nine decimals, so a stored 0.29 gives 29 and not 28;
			// the cast then truncates toward zero and wraps outside the short range; 1.239 gives 123.
			return (short)System.Math.Round(d * 100.0, 9 );
		}
	}
}
