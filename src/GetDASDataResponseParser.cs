using System;
using AlraLio.BCP.Utility;
using AlraLio.BCP;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for GetDASDataResponseParser.
	/// </summary>
	public class GetDASDataResponseParser
	{
        /// <summary>
        /// DAS data 1.00 command
        /// </summary>
        private const ushort DAS_DATA_RESPONSE = 32872;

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
		/// <exception cref="System.ArgumentException"> when the parser is not a Get DAS data command</exception>
		public GetDASDataResponseParser( IntelliTraxPacketParser parser )
		{

            if (parser == null)
            {
                throw new System.ArgumentNullException( "parser" );
            }

			// 32872 is 0x8068, the same command ID that InstrumentTypeResponseParser accepts.
			if ( parser.GetCommandID () != DAS_DATA_RESPONSE )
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
        /// <returns>A <see cref="byte"/></returns>
		public byte GetDASDataType()
		{
			return m_byteDASType;
		}
	}
}
