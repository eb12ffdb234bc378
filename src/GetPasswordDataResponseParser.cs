using System;
using AlraLio.BCP.Utility;
using AlraLio.BCP;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for GetPasswordDataResponseParser.
	/// </summary>
	public class GetPasswordDataResponseParser
	{
        /// <summary>
        /// GetPassword command
        /// </summary>
        public const ushort GET_PASSWORD_RESPONSE = 32871;

        public const uint m_uiPrivateKey = 3383572726;

		private ushort[] m_ushortPasswordDataArray;
        private uint m_uiCipherPasswordData;
        private uint m_uiPasswordData;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="parser">
		/// A <see cref="IntelliTraxPacketParser"/>
		/// </param>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.ArgumentException"> when the parser is not a get password response</exception>
		public GetPasswordDataResponseParser( IntelliTraxPacketParser parser )
		{

            if (parser == null)
            {
                throw new System.ArgumentNullException( "parser" );
            }

			if ( parser.GetCommandID () != GET_PASSWORD_RESPONSE )
				throw new System.ArgumentException("IntelliTraxPacketParser is not a get password response" );

            byte [] buf;
            buf = parser.GetPayload();
			m_ushortPasswordDataArray = new ushort[2];
			int index = 0;
        
            int len = parser.GetPayloadLength();
			
			// Only a 4-byte payload is decoded; an empty one leaves both values at 0, and any
			// other length throws.
			if ( len == 4 )
			{
				for ( int i=0; i<2; i++ ) 
				{
					// index++ is evaluated left to right, so each pair is (buf[0],buf[1]) and then
					// (buf[2],buf[3]).
					m_ushortPasswordDataArray[i] =  SwapBytes.Swap ( ByteFormatter.GetUShort ( buf[index++], buf[index++] ) );
				}
			
                
                // The first word goes in the high 16 bits, so words 0x1234 and 0x5678 give
                // 0x12345678.
                m_uiCipherPasswordData = (Convert.ToUInt32(m_ushortPasswordDataArray[0]) << 16) + Convert.ToUInt32(m_ushortPasswordDataArray[1]);
                //
                // While in mfg mode, we send a cipher key of 0
                //
                m_uiPasswordData = m_uiCipherPasswordData ^ m_uiPrivateKey;

			}
			else if (len != 0) 
			{
				throw new System.ArgumentException("IntelliTraxPacketParser length exceeded");
			}
		}

        /// <summary>
        /// retrieves the password of the sheetserss device, two byte values that needs concat before returned.
        /// </summary>
        /// <returns></returns>
		public uint GetCipherPasswordData()
		{
			return m_uiCipherPasswordData;
		}

        /// <summary>
        /// retrieves the decrypted value of the password
        /// </summary>
        /// <returns></returns>
        public uint GetPasswordData()
        {
            return m_uiPasswordData;
        }
	}
}
