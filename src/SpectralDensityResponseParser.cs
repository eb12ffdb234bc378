using System;

using AlraLio.BCP.Utility;
using AlraLio.IntelliTraxBCP.Utility;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for SpectralDensityResponseParser.
	/// </summary>
	public class SpectralDensityResponseParser
	{

        /// <summary>
        /// GetNonDPSpectralData response
        /// </summary>
        private const ushort SPECTRAL_DATA_RESPONSE = 1;
        /// <summary>
        /// GetNonDPDensityData response
        /// </summary>
        private const ushort DENSITY_DATA_RESPONSE = 1;
        /// <summary>
        /// GetSpectralData response
        /// </summary>
        private const ushort SPECTRAL_DP_DATA_RESPONSE = 2;
        /// <summary>
        /// GetDensity response
        /// </summary>
        private const ushort DENSITY_DP_DATA_RESPONSE = 2;

        /// <summary>
        /// In the FilterType byte this is a mask to enable decrypting
        /// </summary>
        public const byte ENCRYPTION_ENABLED = 8;        
        /// <summary>
        /// Keeps track of wether this parser validated that the command parsed was a DP
        /// measurement
        /// </summary>
        private bool m_bIsDp;
        /// <summary>
        /// this signifies the wheelrev that was read in the data
        /// </summary>
        private ushort m_usWheelRev;

        /// <summary>
        /// this masks off the filter type bits from the getfiltertype command
        /// </summary>
        private byte m_byteFilterType;
        /// <summary>
        /// m_arrRefls contains the 31 spectral refl values in sequential wavelength order.
        /// </summary>
        private double [] m_arrRefls;

        /// <summary>
        /// the original spectral reflectance as read from the RS232 port, this is used
        /// internally to compute the m_arrRefls vector.
        /// </summary>
        private double [] m_arrOriginalOrderRefls;

        /// <summary>
        /// m_dLastYPos contains the last Y position of the instrument
        /// Valid only under S500 or later
        /// </summary>
        private double m_dLastYPos;
        /// <summary>
        /// m_dLastXPos contains the last X position of the instrument
        /// Valid only under S500 or later
        /// </summary>
        private double m_dLastXPos;
        /// <summary>
        /// m_dFirstYPos contains the first Y position of the instrument
        /// Valid only under S500 or later
        /// </summary>
        private double m_dFirstYPos;
        /// <summary>
        /// m_dFirstXPos contains the first X position of the instrument
        /// Valid only under S500 or later
        /// </summary>
        private double m_dFirstXPos;


        /// <summary>
        /// verifies that the command read into the SpectralDensityResponse packet was spectral
        /// data
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
		public static bool IsSpectralDensityResponseCommand( ushort command )
		{
            return IsNonDPSpectralDensityResponseCommand( command ) || IsDPSpectralDensityResponseCommand( command );
		}

        /// <summary>
        /// retrieves TRUE if the command is a DP Spectral/Density measurement
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
		public static bool IsDPSpectralDensityResponseCommand( ushort command )
		{
            return command == SPECTRAL_DP_DATA_RESPONSE || command == DENSITY_DP_DATA_RESPONSE;
		}

        /// <summary>
        /// retrieves TRUE if the command is a NON-DP Spectral/Density measurement
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static bool IsNonDPSpectralDensityResponseCommand( ushort command )
		{
            return command == SPECTRAL_DATA_RESPONSE || command == DENSITY_DATA_RESPONSE;
		}


		/// <summary>
		/// Constructor for SpectralDensityResponseParser
		/// </summary>
		/// <param name="parser">
		/// A <see cref="AlraLio.IntelliTraxBCP.IntelliTraxPacketParser"/>
		/// </param>
		/// <exception cref="System.ArgumentNullException">null IntelliTraxPacketParser passed into 
		/// the constructor</exception>
		/// <exception cref="System.ArgumentException">The packet type was not a spectral / density
		/// response.</exception>
        public SpectralDensityResponseParser( IntelliTraxPacketParser parser ) : this ( parser , 0 )
        {
        }
    
		/// <summary>
		/// A nonzero password is used only when the filter byte has the encryption bit set; the
		/// payload needs at least 73 bytes.
		/// </summary>
		public SpectralDensityResponseParser( IntelliTraxPacketParser parser, UInt32 uiPassword )
		{
            UInt16 usEvenNibble;
            UInt16 usOddNibble;
                        
            // The low 16 bits are applied to odd-indexed readings and the high 16 bits to
            // even-indexed ones.
            usEvenNibble = Convert.ToUInt16( uiPassword & 0xffff );
            usOddNibble  = Convert.ToUInt16( ( uiPassword >> 16 ) & 0xffff );

            if ( parser == null )
                throw new System.ArgumentNullException("parser");

            if ( !IsSpectralDensityResponseCommand( parser.GetCommandID () ) )
				throw new System.ArgumentException("IntelliTraxPacketParser is not a spectral data response" );

            // validates that the packet was a DP spectral measurement
            m_bIsDp = IsDPSpectralDensityResponseCommand ( parser.GetCommandID() );

			byte [] buf;
			buf = parser.GetPayload();
			
            // Bytes 62-69 are unsigned hundredths, so 1250 gives 12.50; byte 72 is the filter
            // type.
            m_dFirstXPos = IntelliTraxDataConverter.ConvertToIntelliTraxDouble( SwapBytes.Swap ( ByteFormatter.GetUShort (buf[62], buf[63]) ) );
            m_dFirstYPos = IntelliTraxDataConverter.ConvertToIntelliTraxDouble( SwapBytes.Swap ( ByteFormatter.GetUShort (buf[64], buf[65]) ) );
            m_dLastXPos =  IntelliTraxDataConverter.ConvertToIntelliTraxDouble( SwapBytes.Swap ( ByteFormatter.GetUShort (buf[66], buf[67]) ) );
            m_dLastYPos =  IntelliTraxDataConverter.ConvertToIntelliTraxDouble( SwapBytes.Swap ( ByteFormatter.GetUShort (buf[68], buf[69]) ) );
            m_usWheelRev =                                                SwapBytes.Swap ( ByteFormatter.GetUShort (buf[70], buf[71]) ) ;
            m_byteFilterType = buf[72];

            // Without the encryption bit both masks drop to 0, and the XOR leaves the readings
            // unchanged.
            if ( ( m_byteFilterType & ENCRYPTION_ENABLED ) != ENCRYPTION_ENABLED )
            {
                usEvenNibble = usOddNibble = 0;
            }

            m_arrRefls = new double[31];
            m_arrOriginalOrderRefls = new double[31];
            
            int i = 0;
            int j;

            // computes the original refelctance of the SheetSerss without filling the 
            // m_arrRefls array
            for ( j = 0 ; j < m_arrOriginalOrderRefls.Length ; j ++ )
            {
                UInt16 usRefl;

                // Readings occupy bytes 0-61 as 31 byte-swapped words, with i advancing two bytes
                // per reading.
                usRefl = SwapBytes.Swap ( ByteFormatter.GetUShort (buf[i++], buf[i++]) );

                if ( ( j & 1 ) == 1 )
                {
                    usRefl = (ushort)(usRefl ^ usEvenNibble);
                }
                else
                {
                    usRefl = (ushort)(usRefl ^ usOddNibble);
                }

                m_arrOriginalOrderRefls[j] = IntelliTraxDataConverter.ConvertToIntelliTraxDouble ( usRefl );
            }

            // fill the m_arrRefls array with the refls in a nice sequential order.  This
            // will allow the ITStd.fillIT function to use the MeasCond wavelength numbering
            // scheme

            j = 0;
            
            // what the code below does, is to take these refls, which are in the order of:
            //      400-420-440-460-480-500-520-540-560-580...-660-680-700-640... to 420
            //  and converts them into a structure that looks like this:
            //      400-410-420-430-440.

            for ( i = 30 ; i > -1 ; i -= 2)
            {
                m_arrRefls[i] = m_arrOriginalOrderRefls[j++];
            }
            for ( i = 29 ; i > -1 ; i -= 2)
            {
                m_arrRefls[i] = m_arrOriginalOrderRefls[j++];
            }
        }

        /// <summary>
        /// retrieves m_bIsDp, TRUE if the packet was a DP measurement, false if it was a non dp
        /// measurement
        /// </summary>
        /// <returns></returns>
        public bool IsDP()
        {
            return m_bIsDp;
        }
            
        /// <summary>
        /// retrieves the reflectance array.
        /// </summary>
        /// <returns></returns>
        public double [] GetRefls ()
		{
			// Returns the internal array itself, so a caller's changes show up in later calls.
			return m_arrRefls;
		}

        /// <summary>
        /// retrieves the original ordered refls as read out of the 
        /// SheetSerss.  This data is not interpolated at all - and therefore
        /// does not have conversion between instruments.
        /// </summary>
        /// <returns></returns>
        public double [] GetOriginalOrderedRefls ()
        {
            return m_arrOriginalOrderRefls;
        }

        /// <summary>
        /// retrieves the first (previous) X position of the spot / strip
        /// </summary>
        /// <returns></returns>
        public double GetFirstXPos ()
        {
            return m_dFirstXPos;
        }

        /// <summary>
        /// retrieves the first (previous) Y position of the spot / strip
        /// </summary>
        /// <returns></returns>
        public double GetFirstYPos ()
        {
            return m_dFirstYPos;
        }

        /// <summary>
        /// retrieves the last (target) x position of the spot / strip
        /// </summary>
        /// <returns></returns>
        public double GetLastXPos ()
        {
            return m_dLastXPos;
        }

        /// <summary>
        /// retrieves the last (target) y position of the spot / strip
        /// </summary>
        /// <returns></returns>
        public double GetLastYPos ()
        {
            return m_dLastYPos;
        }

        /// <summary>
        /// returns the wheelrev position.
        /// </summary>
        /// <returns></returns>
        public ushort GetWheelRev ()
        {
            return m_usWheelRev;
        }

        /// <summary>
        /// retrieves the filter data type.
        /// </summary>
        /// <returns></returns>
        public byte GetFilterDataType()
        {
            return m_byteFilterType;
        }
	}
}
