using System;
using AlraLio.BCP.Utility;


namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// TrackSheetResponse is used to parse the incoming IntelliTrax track sheet response
	/// packet.
	/// </summary>
	public class GetTrackSheetResponseParser
	{
        /// <summary>
        /// GetTrackSheetResponseParser response
        /// </summary>
        public const ushort TRACKSHEET_RESPONSE = 16483;

        /// <summary>
        /// in TrackSheetResponse Packet - TRACK_SHEET_STARTED response code
        /// </summary>
        public const ushort TRACK_SHEET_STARTED = 0x21;
        /// <summary>
        /// in TrackSheetResponse Packet - TRACKING_COLOR_BAR response code
        /// </summary>
        public const ushort TRACKING_COLOR_BAR = 0x22;
        /// <summary>
        /// in TrackSheetResponse Packet - TRACK_SHEET_COMPLETED response code
        /// </summary>
        public const ushort TRACK_SHEET_COMPLETED = 0x23;
        /// <summary>
        /// in TrackSheetResponse Packet - LEADING SHEET EDGE response code
        /// </summary>
        public const ushort LEADING_SHEET_EDGE = 0x28;
        /// <summary>
        /// in TrackSheetResponse Packet - TRAILING SHEET EDGE response code
        /// </summary>
        public const ushort TRAILING_SHEET_EDGE = 0x29;

		/// <summary>
		/// the response code.
		/// </summary>
		private ushort m_ushortResponseCode;
		/// <summary>
		/// m_boolTrackSheetStartedFlag is true whenever either the spot or track command is received.
		/// </summary>
		private bool m_boolTrackSheetStartedFlag;
		/// <summary>
		/// m_boolTrackingColorBarFlag is true whenever either the IT or 121C determines
		/// that it has begun tracking the color bar.
		/// </summary>
		private bool m_boolTrackingColorBarFlag;
		/// <summary>
		/// m_boolTrackSheetCompletedFlag is true whenever either the spot or track command
		/// completes, either with success or failure.
		/// </summary>
		private bool m_boolTrackSheetCompletedFlag;
		/// <summary>
		/// m_ushortXStartEdge is the edge where the color bar would start sheetwards.
		/// in any track command the color bar is the leading edge.
		/// </summary>
		private ushort m_ushortXStartEdge;
		/// <summary>
		/// m_ushortYStartEdge is the edge where the color bar would start sheetwards.
		/// in any track command the color bar is the leading edge.
		/// </summary>
		private ushort m_ushortYStartEdge;
		/// <summary>
		/// m_ushortXEndEdge is the edge where the paper ends.  This would be the edge
		/// where IT would be interpreting the white space above the sheet.
		/// in any track command the color bar is the leading edge.
		/// </summary>
		private ushort m_ushortXEndEdge;
		/// <summary>
		/// m_ushortYEndEdge is the edge where the paper ends.  This would be the edge
		/// where IT would be interpreting the white space above the sheet.
		/// in any track command the color bar is the leading edge.
		/// </summary>
		private ushort m_ushortYEndEdge;

		/// <summary>
		/// Constructor which will interpret the response coming from the IntelliTrax
		/// instrument.
		/// </summary>
		/// <param name="parser">
		/// A <see cref="IntelliTraxPacketParser"/>get a track sheet response</param>
		/// <exception cref="System.ArgumentNullException">when the PacketParser is null</exception>
		/// <exception cref="System.ArgumentException">The PacketParser passed in did not 
		/// get Track_Sheet as the command</exception>
		public GetTrackSheetResponseParser( IntelliTraxPacketParser parser )
		{
			if ( parser == null )
				throw new System.ArgumentNullException( "parser" );
			if ( parser.GetCommandID () != TRACKSHEET_RESPONSE )
				throw new System.ArgumentException("PacketParser did not get a track sheet response" );

			byte [] buf = parser.GetPayload();

			// Bytes 0-1 are the response code, and only the edge codes read bytes 2-5; the payload
			// needs at least 2 bytes, or 6 for an edge code.
			m_ushortResponseCode = SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[0], buf[1]) ) ;

			// Each instance sets only the one flag or edge pair its code matches; an unknown code
			// leaves every flag false and every edge 0.
			if ( TRACK_SHEET_STARTED == m_ushortResponseCode )
			{
				m_boolTrackSheetStartedFlag = true;
				return;
			}
			else if ( TRACKING_COLOR_BAR == m_ushortResponseCode )
			{
				m_boolTrackingColorBarFlag = true;
				return;
			}
			else if ( TRACK_SHEET_COMPLETED == m_ushortResponseCode )
			{
				m_boolTrackSheetCompletedFlag = true;
				return;
			}
			else if ( LEADING_SHEET_EDGE == m_ushortResponseCode )
			{
				m_ushortXStartEdge = SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[2], buf[3]) ) ;
				m_ushortYStartEdge = SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[4], buf[5]) ) ;
				return;
			}
			else if ( TRAILING_SHEET_EDGE == m_ushortResponseCode )
			{
				m_ushortXEndEdge = SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[2], buf[3]) ) ;
				m_ushortYEndEdge = SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[4], buf[5]) ) ;
				return;
			}

		}


		/// <summary>
		/// retrieves the response code from the sheet server command parser
		/// </summary>
		/// <returns></returns>
		public ushort GetResponseCode()
		{
			return m_ushortResponseCode;
		}

		/// <summary>
		/// retrieves a flag that describes if the IT or 121 has started to track the
		/// color bar.
		/// </summary>
		/// <returns>True if the IT has determined that it has started tracking</returns>
		public bool GetTrackSheetStartedFlag()
		{
			return m_boolTrackSheetStartedFlag;
		}

		/// <summary>
		/// retrieves a flag that describes if the IT or 121 has begun to track the colro bar.
		/// </summary>
		/// <returns></returns>
		public bool GetTrackingColorBarFlag()
		{
			return m_boolTrackingColorBarFlag;
		}

		/// <summary>
		/// retrieves a flag that describes whether the IT or 121 has 
		/// stopped tracking the sheet.
		/// </summary>
		/// <returns></returns>
		public bool GetTrackSheetCompletedFlag()
		{
			return m_boolTrackSheetCompletedFlag;
		}

		/// <summary>
		/// retrieves the x edge number where the pressers started to interpret what the
		/// paper was.
		/// </summary>
		/// <returns></returns>
		public ushort GetXStartEdge()
		{
			return m_ushortXStartEdge;
		}

		/// <summary>
		/// retrieves the y edge number where the pressers started to interpret what the
		/// paper was.
		/// </summary>
		/// <returns></returns>
		public ushort GetYStartEdge()
		{
			return m_ushortYStartEdge;
		}

		/// <summary>
		/// retrieves the x edge number where the pressers stopped to interpret what the
		/// paper was.
		/// </summary>
		/// <returns></returns>
		public ushort GetXEndEdge()
		{
			return m_ushortXEndEdge;
		}

		/// <summary>
		/// retrieves the y edge number where the pressers stopped to interpret what the
		/// paper was.
		/// </summary>
		/// <returns></returns>
		public ushort GetYEndEdge()
		{
			return m_ushortYEndEdge;
		}

	}
}
