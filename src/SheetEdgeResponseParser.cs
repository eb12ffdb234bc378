using System;

using AlraLio.BCP.Utility;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// SheetEdgeResponseParser is used to parse the incoming IntelliTrax sheet edge response
	/// packet.
	/// </summary>
	public class SheetEdgeResponseParser
	{
        /// <summary>
        /// GetSheetEdgeResponse response
        /// </summary>
        public const ushort SHEET_EDGE_RESPONSE = 32850;
        /// <summary>
        /// coordinate system precision
        /// </summary>
        private const double m_dblXPrecision = 0.1;
        /// <summary>
        /// coordinate system precision
        /// </summary>
        private const double m_dblYPrecision = 0.01;
		/// <summary>
		/// the y coordinate of the side of the paper sheet 
		/// </summary>
		private double m_dYPos;
		/// <summary>
		/// the X coordinate of the side of the paper sheet 
		/// </summary>
		private double m_dXPos;
		/// <summary>
		/// the side of the sheet that was queried, can be <code>LEADING</code>
		/// or <code>TRAILING</code>
		/// </summary>
		private ESheetEdge m_sheetEdge;

		/// <summary>
		/// Constructor which will interpret the response coming from the IntelliTrax
		/// instrument.
		/// </summary>
		/// <param name="pp">
		/// A <see cref="IntelliTraxPacketParser"/>the packet parser in which the
		/// response came in.</param>
		/// <exception cref="System.ArgumentNullException"><code>IntelliTraxPacketParser</code> 
		/// is null see <code>exception exception</code></exception>
		/// <exception cref="System.ArgumentException">The argument <code>IntelliTraxPacketParser</code>
		/// is not a sheet edge response packet parser</exception>
		public SheetEdgeResponseParser(IntelliTraxPacketParser pp )
		{
			if ( pp == null )
				throw new System.ArgumentNullException("pp");
			
			if ( pp.GetCommandID () != SHEET_EDGE_RESPONSE )
				throw new System.ArgumentException("argument is not a sheet edge type");
			

			byte [] buf;
			buf = pp.GetPayload();

			// Byte 0 picks the edge, and any value other than 0 or 1 is rejected before the
			// positions are decoded.
			if (buf[0] == 0)
				m_sheetEdge = ESheetEdge.LEADING;
			else if ( buf[0] == 1 ) 
				m_sheetEdge = ESheetEdge.TRAILING;
			else 
				throw new System.ArgumentException("Invalid type of edge byte");

			// X comes from bytes 1-2 in tenths and Y from bytes 3-4 in hundredths; the high byte
			// is passed first, so these fields are little-endian on the wire.
			m_dXPos = ByteFormatter.GetDoubleFixedPt ( m_dblXPrecision, 
				buf[2], 
				buf[1] );
			m_dYPos = ByteFormatter.GetDoubleFixedPt ( m_dblYPrecision, 
				buf[4], 
				buf[3] );
			return;
		}

		/// <summary>
		/// retrieves the sheet edge that was returned, either LEADING or
		/// TRAILING ESheetEdge
		/// </summary>
		/// <returns></returns>
		public ESheetEdge GetSheetEdge()
		{
			return m_sheetEdge;
		}

		/// <summary>
		/// retrieves the X position of the sheet edge
		/// </summary>
		/// <returns></returns>
		public double GetXPos()
		{
			return m_dXPos;
		}

		/// <summary>
		/// retrieves the Y position of the sheet edge
		/// </summary>
		/// <returns></returns>
		public double GetYPos()
		{
			return m_dYPos;
		}
	}
}
