using System;
using AlraLio.BCP.Utility;
using AlraLio.BCP;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for GetDASInstrumentTypeResponseParser.
	/// </summary>
	public class GetDASInstrumentTypeResponseParser
	{
        /// <summary>
        /// GetInstrumentType command
        /// </summary>
        private const ushort GET_INSTRUMENT_TYPE = 168;

        /// <summary>
        /// representes undefined data 
        /// </summary>
        public const byte DAS_UNDEFINED_DATA_ID = 0;
        /// <summary>
        /// representes density data 
        /// </summary>
        public const byte DAS_DENSITY_DATA_ID = 1;
        /// <summary>
        /// representes spectral data 
        /// </summary>
        public const byte DAS_SPECTRAL_DATA_ID = 2;

		private byte m_byteDASType;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="parser">
		/// A <see cref="IntelliTraxPacketParser"/>
		/// </param>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.ArgumentException"> when the parser is not a GetInstrumentType command</exception>
		public GetDASInstrumentTypeResponseParser( IntelliTraxPacketParser parser )
		{

            if (parser == null)
            {
                throw new System.ArgumentNullException( "parser" );
            }

			// 168 is 0x00A8; the ID arrives with its flag bits stripped by
			// IntelliTraxPacketParser, apart from bit 15.
			if ( parser.GetCommandID () != GET_INSTRUMENT_TYPE )
				throw new System.ArgumentException("IntelliTraxPacketParser is not a spectral or density data response" );

            byte [] buf;
            buf = parser.GetPayload();
			
            int len = parser.GetPayloadLength();
			
			// A one-byte payload carries the type, an empty payload leaves it at 0 (undefined),
			// and anything longer is rejected.
			if ( len == 1 )
			{
				// the answer passed back the type of DAS data type device.
				m_byteDASType = buf[0];
			}
			else if (len > 1) 
			{
				throw new System.ArgumentException("IntelliTraxPacketParser length exceeded");
			}
		}

        /// <summary>
        /// retrieves the DAS type that associated with the device.  possible values are:
        /// 0: undefined
        /// 1: density
        /// 2: spectral
        /// </summary>
        /// <returns></returns>
		public byte GetDASDataType()
		{
			return m_byteDASType;
		}
	}
}
