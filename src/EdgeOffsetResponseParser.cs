using System;

using AlraLio.BCP.Utility;
using AlraLio.IntelliTraxBCP.Utility;
using AlraLio.IntelliTraxBCP.Commands;
using AlraLio.IntelliTraxBCP;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for EdgeOffsetResponseParser.
	/// </summary>
	public class EdgeOffsetResponseParser
	{
		private double m_dXoffset;
		private double m_dYoffset;

		/// <summary>
		/// PacketParser should be a EdgeOffsetResponseParser
		/// </summary>
		/// <param name="pp"></param>
		/// <returns></returns>
		public EdgeOffsetResponseParser( IntelliTraxPacketParser pp ) 
		{
			// The payload has to hold at least 37 bytes; a shorter one throws
			// IndexOutOfRangeException.
			if ( pp.GetCommandID () != CommandFactory.STN_GET_EDGE_OFFSET )
				throw new System.ArgumentException("argument is not a station get edge offset");
			byte [] buf;
			buf = pp.GetPayload();

			short s;

			// Bytes 33-34 and 35-36 are signed and byte-swapped and hold hundredths, so 0xFF38
			// (-200) gives -2.00.
			s = ByteFormatter.GetShort ( SwapBytes.Swap ( new byte[] {buf[33], buf[34] } ) );
			m_dXoffset = IntelliTraxDataConverter.ConvertToIntelliTraxDoubleFromShort( s );
			s = ByteFormatter.GetShort ( SwapBytes.Swap ( new byte[] {buf[35], buf[36] } ) );
			m_dYoffset = IntelliTraxDataConverter.ConvertToIntelliTraxDoubleFromShort( s );
		}


		/// <summary>
		/// Will return the X offset from the paper edge in inches
		/// </summary>
		/// <returns></returns>
		virtual public double GetXOffset() 
		{
			return m_dXoffset;
		}


		/// <summary>
		/// Will return the Y offset from the paper edge in inches
		/// </summary>
		/// <returns></returns>
		virtual public double GetYOffset() 
		{
			return m_dYoffset;
		}
	}
}
