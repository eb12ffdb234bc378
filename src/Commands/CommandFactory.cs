using System;
using AlraLio.BCP.Utility;
using AlraLio.BCP;

namespace AlraLio.IntelliTraxBCP.Commands
{
    /// <summary>
    /// Factory class for objects which represent commands sent 
    /// from the application to the target device.
    /// </summary>
    public class CommandFactory
    {
        #region ResponseDataSize Constants
        /// <summary>
        /// END_OF_TIER and TRK_TRACKSHEET share the value 0x4063, so a code alone cannot tell them
        /// apart.
        /// </summary>
        public const ushort    END_OF_TIER                          = 0x4063;
        public const ushort    XY_END_OF_TIER                       = 0x4067; //Note: not defined in MechanicalSystem SpecX doc as of 1-10-2003
        public const ushort	   DAS_VERSION	                        = 0x0009; 
        public const ushort    DAS_GET_INFORMATION                  = 0x000c;          
        public const ushort    DAS_RESET                            = 0x0011;
        public const ushort    DAS_CAL                              = 0x0030;
        public const ushort    DAS_BLACK_CAL                        = 0x0037;
        public const ushort    DAS_TEST_LAGRANGE                    = 0x0050;
        public const ushort    DAS_WRITE_CENTER_WAVELENGTHS         = 0x0080;
        public const ushort    DAS_READ_CENTER_WAVELENGTHS          = 0x0081;
        public const ushort    DAS_WRITE_CAL_CARD                   = 0x0090;
        public const ushort    DAS_READ_CAL_CARD                    = 0x0091;
        public const ushort    DAS_GET_SERIALNUMBER                 = 0x00A4;
        public const ushort    DAS_GET_INSTRUMENT_TYPE              = 0x00a8;
        public const ushort    DAS_SET_INSTRUMENT_TYPE              = 0x00a9;
        public const ushort    DAS_GET_LAST_CAL_TIME                = 0x00aa;
        public const ushort    DAS_SET_LAST_CAL_TIME                = 0x00ab;
        public const ushort    DAS_GET_FACTORY_CAL_PLAQUE           = 0x00ac;
        public const ushort    DAS_SET_FACTORY_CAL_PLAQUE           = 0x00ad;
        public const ushort    DAS_GET_PCB_SERIAL_NUM               = 0x00ae;
        public const ushort    DAS_SET_PCB_SERIAL_NUM               = 0x00af;
        public const ushort    DAS_GET_OPTICS_TYPE                  = 0x00B0;
        public const ushort    DAS_GET_DENSITY_FILTER_PROFILE       = 0x00BC;
        public const ushort    DAS_GET_FLUORESCENCE_PROFILE         = 0x00C1;

        //tracking ResponseDataSize constants
        public const ushort    TRK_VERSION              = 0x4009;	
        public const ushort    TRK_RESET                = 0x4011;  
        public const ushort    TRK_MOVE_Y_MOTOR         = 0x4020;
        public const ushort    TRK_HOME_Y_MOTOR         = 0x4021;
        public const ushort    TRK_MOVE_X_MOTOR         = 0x4040;
        public const ushort    TRK_HOME_X_MOTOR         = 0x4041;
        public const ushort    TRK_MOVE_X_MOTOR_FULL_TRAVEL = 0x4042;
        public const ushort    TRK_ENABLE_X_MOTOR_DRIVE     = 0x4043;
        public const ushort    TRK_X_MOTOR_VELOCITY     = 0x4044;
        public const ushort    TRK_X_MOTOR_HOME_VELOCITY= 0x4045;
        public const ushort    TRK_X_MOTOR_ACQUIRE_VELOCITY= 0x4047;
        public const ushort    TRK_X_SCREW_PITCH        = 0x4048;
        public const ushort    TRK_X_MOTOR_PITCH        = 0x4049;
        public const ushort    TRK_X_TRACK_LENGTH       = 0x404A;
        public const ushort    TRK_TRACKSHEET           = 0x4063;
        public const ushort    TRK_CAL_Y_PIXEL_STEP_ALIGNMENT     = 0x4090;
        public const ushort    TRK_Y_PIXEL_STEP_ALIGNMENT     = 0x4091;
        public const ushort    TRK_MOVE_REL_TO_SHEET_EDGE     	  = 0x4092;		// Allow user to move head wrt sheet edge
        public const ushort    TRK_CAL_PAPER_STOP     = 0x4093;		//calibrate paper stops
        public const ushort    TRK_PAPER_STOP     = 0x4094;			//take a measurement of a paper stop
        public const ushort    TRK_NCIS_WHITE_CAL       = 0x4095;     //Perform the NCIS head white cal
        public const ushort    TRK_NCIS_BLACK_CAL       = 0x4096;     //Perform the NCIS head black cal
        public const ushort    TRK_MAKE_PERMANENT       = 0x40A3;     //Move all adjustment in the adj table to the original table
        public const ushort    TRK_NCIS_FRAME           = 0x40A9;     //For factory use only... Collect a frame of NCIS scan data
        public const ushort    TRK_NCIS_DUMP_FRAMES     = 0x40AA;     //For factory use only... Dump the frames from the buffer over the com port
        public const ushort    TRK_BOARD_SERIAL_NUM     = 0x40B1;
        public const ushort    TRK_NCIS_BOARD_SERIAL_NUM= 0x40B8;
        public const ushort    TRK_NCISHEADREMOVED      = 0x40BA;     //note:data format may be incorrect
        public const ushort    TRK_NCIS_COLLECT_SCAN_DATA = 0x40BB;
                
        
        //Station ResponseDataSize constants           
        public const ushort    SYSTEM_VERSION           = 0x8008;        
        public const ushort    STN_VERSION              = 0x8009;
        public const ushort    STN_RESET                = 0x8011;
        public const ushort	   GET_MAC_ADDRESS	     	= 0x8030;    
        public const ushort	   GET_NET_CONFIG	     	= 0x8031;
        public const ushort	   SET_NET_CONFIG	     	= 0x8032;
        public const ushort    GET_SERIAL_NUM	        = 0x8036;
        public const ushort    SET_SERIAL_NUM	        = 0x8037;
        public const ushort	   WHITE_CAL	     	        = 0x8038;    
        public const ushort	   NCIS_CAL	     	        = 0x8039;    
        public const ushort	   CLEAR_ERROR_STATE_COMMAND = 0x8044;    
        public const ushort    STN_GETBOOTERRORS        = 0x8046;
        public const ushort    MEASURE_COMMAND          = 0x8050;
        public const ushort    PROFILE_COMMAND          = 0x8051;
        public const ushort    SHEETEDGE_COMMAND        = 0x8052; // not specified in BCP doc but needed for implementing XYysqcheck in SpectroScan
        public const ushort    MEASURE_COMMAND_XY       = 0x8053;
        public const ushort    MEASURE_MX_COMMAND       = 0x805A;
        public const ushort    MEASURE_MX_COMMAND_XY    = 0x805B;
        public const ushort    PROFILE_MX_COMMAND       = 0x805C;
        public const ushort    IO_STATUS                = 0x8060;
        public const ushort    GETPASSWORD_COMMAND      = 0x8067;
        public const ushort    GETDASINFO_COMMAND       = 0x8068;
        /// <summary>
        /// This code lies in the 0x00xx range with the DAS codes, not in the 0x80xx station range
        /// around it.
        /// </summary>
        public const ushort    GETDAS_OEM_INFO_COMMAND  = 0x00b2;
        public const ushort    SET_CAL_REFS             = 0x803A;
        public const ushort    STN_VACUUMPUMP           = 0x8061;             
        public const ushort    STN_VACUUMSOLENOID       = 0x8062;
        public const ushort    STN_GET_EDGE_OFFSET      = 0x8080;

        /// <summary>
        /// These counts fix several packet layouts: 21 two-byte reflectances per cal block, and 31
        /// two-byte wavelength values, making 62 bytes.
        /// </summary>
        public const int NUM_CAL_REFLS = 21;
        public const int NUM_FILTERS   = 31;
        #endregion

        /// <summary>
        /// This wil mostly be used in cases where there are multiple commands that just
        /// build and send a packet with just a command and no data.
        /// </summary>
        /// <param name="command">Command associated with this command</param>
        /// <returns>Response to the packets sent in this command</returns>
        public static BCPPacket CreateGenericPacket(ushort command)
        {
            // Command codes are sent with their bytes swapped from host order. Every packet in
            // this factory starts with such a two-byte code.
            command = SwapBytes.Swap(command);
            return new BCPPacket(ByteFormatter.GetBytes(command));
        }

        #region commands that accept/require an acknowledge packet
        /// <summary>
        /// Creates a "Set Instrument Type" packet
        /// </summary>
        /// <returns>Command requesting a "Set Instrument Type".</returns>
        public static BCPPacket CreateSetInstrumentTypePacket(byte byType)
        {
            byte[] arCommand    = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_SET_INSTRUMENT_TYPE));
            byte[] packetData   = new byte[arCommand.Length + 1];

            arCommand.CopyTo(packetData, 0);
            // Byte 2 follows the two command bytes and holds the instrument type.
            packetData[2] = byType;
            
            return new BCPPacket(packetData);
        }
        /******
         * BCP 1.9 added a new command to set the network names for
         * the IntelliTrax stations (SpectroScan isn't a network instrument).
         */
        public static BCPPacket CreateSetNetworkConfigPacket(string strSerNum,
                                                             string strInstrName,
                                                             string strIPAddress,
                                                             string strNetMask,
                                                             string strNameServerAddress,
                                                             string strGatewayAddress,
                                                             bool   bDHCPEnabled)
        {
            byte[] arCommand                = ByteFormatter.GetBytes(SwapBytes.Swap(SET_NET_CONFIG));
            byte[] serNumBytes              = new Byte[33];     //32 bytes for serial number and 1 byte NULL at end
            byte[] instNameBytes            = new Byte[32];     //32 bytes for instrument name
            byte[] ipAddressBytes           = null;
            byte[] netMaskBytes             = null;
            byte[] nameServerAddressBytes   = null;
            byte[] gatewayAddressBytes      = null;
            byte[] enableDhcpBytes          = new Byte[1];
            byte[] packet                   = null;

            // Zero-filling first means a null or short serial number is sent as zero padding.
            Array.Clear(serNumBytes,0,33);
            if(strSerNum != null)
            {
                // Each char is cut to its low byte, so only single-byte characters survive intact.
                // Characters past index 31 are dropped, which leaves byte 32 as the zero
                // terminator.
                char[] serNumChars = strSerNum.ToCharArray(0,strSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==32) { break; }
                    serNumBytes[i] = (byte)serNumChars[i];
                }
            }

            // The name field is 32 bytes and gets no reserved terminator byte in this layout.
            Array.Clear(instNameBytes,0,32);
            if(strInstrName != null)
            {
                char[] instNameChars = strInstrName.ToCharArray(0,strInstrName.Length);
                for (int i=0;i<instNameChars.Length;i++){
                    if(i==32) { break; }
                    instNameBytes[i] = (byte)instNameChars[i];
                }
            }

            ipAddressBytes          = ByteFormatter.GetIPOctets(strIPAddress);
            netMaskBytes            = ByteFormatter.GetIPOctets(strNetMask);
            nameServerAddressBytes  = ByteFormatter.GetIPOctets(strNameServerAddress);
            gatewayAddressBytes     = ByteFormatter.GetIPOctets(strGatewayAddress);

            // DHCP is one byte on the wire: 1 when enabled, 0 when not.
            if(bDHCPEnabled == true)
                enableDhcpBytes[0] = 1;
            else
                enableDhcpBytes[0] = 0;
            

            // Field order on the wire is: command, 33-byte serial number, IP, netmask, name
            // server, gateway, DHCP flag, then the 32-byte instrument name. Each offset below is
            // the running sum of the lengths before it, so the octet arrays may be any length
            // GetIPOctets returns.
            packet = new byte[arCommand.Length + serNumBytes.Length + ipAddressBytes.Length + netMaskBytes.Length + nameServerAddressBytes.Length + gatewayAddressBytes.Length + enableDhcpBytes.Length + instNameBytes.Length];
            arCommand.CopyTo(packet,0);
            serNumBytes.CopyTo(packet,arCommand.Length);
            ipAddressBytes.CopyTo(packet,arCommand.Length + serNumBytes.Length);
            netMaskBytes.CopyTo(packet,arCommand.Length + serNumBytes.Length + ipAddressBytes.Length);
            nameServerAddressBytes.CopyTo(packet,arCommand.Length + serNumBytes.Length + ipAddressBytes.Length + netMaskBytes.Length);
            gatewayAddressBytes.CopyTo(packet,arCommand.Length + serNumBytes.Length + ipAddressBytes.Length + netMaskBytes.Length + nameServerAddressBytes.Length);
            enableDhcpBytes.CopyTo(packet,arCommand.Length + serNumBytes.Length + ipAddressBytes.Length + netMaskBytes.Length + nameServerAddressBytes.Length + gatewayAddressBytes.Length);
            instNameBytes.CopyTo(packet, arCommand.Length + serNumBytes.Length + ipAddressBytes.Length + netMaskBytes.Length + nameServerAddressBytes.Length + gatewayAddressBytes.Length + enableDhcpBytes.Length);
            return new BCPPacket(packet);
        }
        //Read center wavelengths
        public static BCPPacket CreateReadCenterWavelengthsPacket()
        {
            return new BCPPacket(ByteFormatter.GetBytes(SwapBytes.Swap(DAS_READ_CENTER_WAVELENGTHS)));
        }

        //Write wavelengths
        public static BCPPacket CreateWriteCenterWavelengthsPacket(float[] fCWLs, ushort usSerNum)
        {
            // The array must hold exactly NUM_FILTERS values, because the 62-byte block and the
            // serial number offset of 64 depend on it.
            if(fCWLs==null){throw new System.NullReferenceException("fCWLs[] is null");}
            if(fCWLs.Length != NUM_FILTERS){throw new System.ArgumentException("Invalid array length", "fCWLs[]");}

            byte[] arWCommand = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_WRITE_CENTER_WAVELENGTHS));
            // 62 bytes hold NUM_FILTERS (31) two-byte wavelength values. If NUM_FILTERS changes,
            // this size must change with it.
            byte[] arWLwrite = new byte[62];
            byte[] packetData;

            for (int i=0; i<NUM_FILTERS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fCWLs[i],0.1f,2))).CopyTo(arWLwrite,i*sizeof(ushort));
            }

            usSerNum = SwapBytes.Swap(usSerNum);
            byte[] arSerNum = ByteFormatter.GetBytes(usSerNum);

            packetData = new byte[arWCommand.Length + arWLwrite.Length + arSerNum.Length];
            arWCommand.CopyTo(packetData,0);
            arWLwrite.CopyTo(packetData,2);
            // Layout: command at bytes 0-1, 62 wavelength bytes at 2-63, two-byte serial number at
            // 64-65, for 66 bytes in all.
            arSerNum.CopyTo(packetData,64);
            return new BCPPacket(packetData);
        }

        //Calibration: Run the Lagrange on the DAS card to determine center wls
        //Note: Test LaGrange is returning a ack instead of return data
        public static BCPPacket CreateTestLaGrangePacket(float[] fRefls, float[] fCwls)
        {
            if(fRefls==null){throw new System.NullReferenceException("fRefls[] is null");}
            if(fRefls.Length != NUM_FILTERS){throw new System.ArgumentException("Invalid array length", "fRefls[]");}
            if(fCwls==null){throw new System.NullReferenceException("fCwls[] is null");}
            if(fCwls.Length != NUM_FILTERS){throw new System.ArgumentException("Invalid array length", "fCwls[]");}

            byte[] arWCommand = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_TEST_LAGRANGE));
            byte[] arReflsData = new byte[62];
            byte[] arCwlsData = new byte[62];
            byte[] packetData;

            for (int i=0; i<NUM_FILTERS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fRefls[i],0.01f,2))).CopyTo(arReflsData,i*sizeof(ushort));
            }

            for (int i=0; i<NUM_FILTERS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fCwls[i],0.1f,2))).CopyTo(arCwlsData,i*sizeof(ushort));
            }

            packetData = new byte[arWCommand.Length + arReflsData.Length + arCwlsData.Length];
            arWCommand.CopyTo(packetData,0);
            arReflsData.CopyTo(packetData,2);
            // Layout: command at 0-1, reflectances at 2-63, centre wavelengths at 64-125, for 126
            // bytes in all.
            arCwlsData.CopyTo(packetData,64);
            return new BCPPacket(packetData);
        }

        //Get cal Plaque
        public static BCPPacket CreateGetCalPlaquePacket()
        {
            return new BCPPacket(ByteFormatter.GetBytes(SwapBytes.Swap(DAS_GET_FACTORY_CAL_PLAQUE)));
        }

        //Set Cal Plaque
        public static BCPPacket CreateSetCalPlaquePacket(float[] fRefls, string strSerNum)
        {
            if(fRefls == null){throw new System.NullReferenceException("fCalRefls[] is null");}
            if(fRefls.Length != NUM_CAL_REFLS){throw new System.ArgumentException("Invalid array length", "fCalRefls[]");}
            // A serial number of up to 14 characters fits the 15-byte field and leaves the last
            // byte zero as terminator. Anything longer is rejected here, before any bytes are
            // built.
            if(strSerNum != null && strSerNum.Length > 14) { throw new System.ArgumentException("Invalid serial number length","strSerNum"); }

            byte[] arCommand    = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_SET_FACTORY_CAL_PLAQUE));
            byte[] refls        = new byte[NUM_CAL_REFLS*2];     
            byte[] serNum       = new Byte[15];     //14 bytes for serial number and 1 byte NULL at end
            byte[] packet;

            for (int i=0; i<NUM_CAL_REFLS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fRefls[i],0.01f,2))).CopyTo(refls,i*sizeof(ushort));
            }

            Array.Clear(serNum,0,15);
            // When no serial number is given, the whole 15-byte field, terminator included, is
            // sent as 0xFF.
            if(strSerNum == null)
            {
                for(int i=0;i<15;i++)
                {
                    serNum[i] = 0xff;
                }
            }
            else
            {
                char[] chars = strSerNum.ToCharArray(0,strSerNum.Length);
                for (int i=0;i<chars.Length;i++){
                    if(i==14) { break; }
                    serNum[i] = (byte)chars[i];
                }
            }

            // Layout: command (2), 21 reflectances at two bytes each (42), then the 15-byte serial
            // field, for 59 bytes in all.
            packet = new byte[arCommand.Length + (NUM_CAL_REFLS*2) + 15];
            arCommand.CopyTo(packet,0);
            refls.CopyTo(packet,arCommand.Length);
            serNum.CopyTo(packet,arCommand.Length + NUM_CAL_REFLS*2);
            return new BCPPacket(packet);
        }

        //Get CalCard
        public static BCPPacket CreateReadCalCardPacket()
        {
            return new BCPPacket(ByteFormatter.GetBytes(SwapBytes.Swap(DAS_READ_CAL_CARD)));
        }

        //Set CalCard
        public static BCPPacket CreateWriteCalCardPacket(float[] fWhiteRefls, float[] fBlackRefls, ushort usSerNum)
        {
            if(fWhiteRefls==null){throw new System.NullReferenceException("fWhiteRefls[] is null");}
            if(fWhiteRefls.Length!= NUM_CAL_REFLS){throw new System.ArgumentException("Invalid array length", "fWhiteRefls[]");}
            if(fBlackRefls==null){throw new System.NullReferenceException("fBlackRefls[] is null");}
            if(fBlackRefls.Length!= NUM_CAL_REFLS){throw new System.ArgumentException("Invalid array length", "fBlackRefls[]");}

            byte[] arWCommand = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_WRITE_CAL_CARD));
            byte[] arWhiteWrite = new byte[NUM_CAL_REFLS*2];
			byte[] arBlackWrite = new byte[NUM_CAL_REFLS*2];
            byte[] packetData;

            for (int i=0; i<NUM_CAL_REFLS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fWhiteRefls[i],0.01f,2))).CopyTo(arWhiteWrite,i*sizeof(ushort));
            }
            for (int i=0; i<NUM_CAL_REFLS; i++){
                (SwapBytes.Swap(ByteFormatter.GetBytesFixedPt(fBlackRefls[i],0.01f,2))).CopyTo(arBlackWrite,i*sizeof(ushort));
            }

            usSerNum = SwapBytes.Swap(usSerNum);
            byte[] arSerNum = ByteFormatter.GetBytes(usSerNum);

            // The packet reserves 15 bytes after the white and black blocks. The swapped two-byte
            // serial number fills the first two of them and the rest stay zero.
            packetData = new byte[arWCommand.Length + arWhiteWrite.Length + arBlackWrite.Length + (15)];
            arWCommand.CopyTo(packetData,0);
            arWhiteWrite.CopyTo(packetData,2);
            arBlackWrite.CopyTo(packetData,2+NUM_CAL_REFLS*2);
            // The white block sits at 2-43, the black block at 44-85, and the serial number starts
            // at 86.
            arSerNum.CopyTo(packetData,2+NUM_CAL_REFLS*2+NUM_CAL_REFLS*2);
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a white cal packet
        /// </summary>
        /// <param name="ticks">Current time in ticks</param>
        /// <returns>Command requesting a white cal</returns>
        public static BCPPacket CreateWhiteCalPacket(long ticks) 
        {
			byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(WHITE_CAL));
			// Ticks are sent as a byte-swapped eight-byte unsigned value. Convert.ToUInt64 throws
			// OverflowException for negative ticks, so no packet is built from a negative time.
			byte[] arSendBytes  = ByteFormatter.GetBytes(SwapBytes.Swap(Convert.ToUInt64(ticks)));
			// Command (2) plus eight tick bytes gives 10 bytes.
			byte[] packetData   = new byte[10];

			arWCommand.CopyTo(packetData, 0);
			arSendBytes.CopyTo(packetData, 2);
            return new BCPPacket(packetData);
		}

        /// <summary>
        /// Create get cal time packet
        /// </summary>
        /// <returns>Command requesting the cal time</returns>
        public static BCPPacket CreateCalTimePacket()
        {
			byte[] arWCommand = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_GET_LAST_CAL_TIME));

            return new BCPPacket(arWCommand);
		}

        /// <summary>
        /// Create a set cal time packet
        /// </summary>
        /// <param name="ticks">Time in ticks</param>
        /// <returns>Command requesting a set the cal time</returns>
        public static BCPPacket CreateCalTimePacket(long ticks)
        {
			byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_SET_LAST_CAL_TIME));
			// This uses the same eight-byte tick layout as the white cal packet, under the
			// set-last-cal-time command.
			byte[] arSendBytes  = ByteFormatter.GetBytes(SwapBytes.Swap(Convert.ToUInt64(ticks)));
			byte[] packetData   = new byte[10];

			arWCommand.CopyTo(packetData,0);
			arSendBytes.CopyTo(packetData,2);
            return new BCPPacket(packetData);
		}

        /// <summary>
        /// Create a DAS Calibrate Packet
        /// </summary>
        public static BCPPacket CreateDasCalibratePacket(EDasCalOption option, EDasCalStep step)
        {
			byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_CAL));
            // Command (2), option byte and step byte. The enum values are cut to one byte each.
            byte[] packetData   = new byte[4];

            arWCommand.CopyTo(packetData,0);
            packetData[2] = (byte)option;
            packetData[3] = (byte)step;
            
            return new BCPPacket(packetData);
        }
        /// <summary>
        /// Create a start measurement Packet
        /// </summary>
        /// <param name="numberOfColorBars">Number of colorbars</param>
        /// <param name="sheetLength">Sheet length in mm</param>
        /// <param name="structureSize">
        /// specifies the number of CIE values that should be returned in the PAR_h_data packet. 
        /// It is also the number of wavelengths measured for each bar.
        /// Possible values are (0) 16 or (1) 32
        /// </param>
        /// <param name="filterWheelSpeed">In rotations per second, valid values are [3,9] </param>
        /// <param name="scanSpeed">In inches/sec</param>
        /// <param name="cbHeight">In mm, valid values are [13,45]</param>
        /// <param name="yLoc">
        /// In hundreths of a mm, the y location of the center of the measureable 
        /// area of the device (distance from ROS - mounting bracket ~= 4.1").
        /// </param>
        public static BCPPacket CreateStartMeasurementPacket(ushort numberOfColorBars, 
                                                             float  sheetLength,
                                                             ushort structureSize,
                                                             ushort filterWheelSpeed,
                                                             float  scanSpeed,
                                                             float  cbHeight,
                                                             float  yLoc)
        {
            byte[] arWCommand       = ByteFormatter.GetBytes(SwapBytes.Swap(MEASURE_COMMAND));
            // Layout: command 0-1, bar count 2-3, float sheet length 4-7, structure size 8-9,
            // wheel speed 10-11, float scan speed 12-15, float colour bar height 16-19, float yLoc
            // 20-23.
            byte[] packetData       = new byte[24];
            byte[] arNumColorbars   = ByteFormatter.GetBytes(SwapBytes.Swap(numberOfColorBars));
            byte[] arSheetLength    = ByteFormatter.GetBytes(SwapBytes.Swap(sheetLength));
            byte[] arStructureSize  = ByteFormatter.GetBytes(SwapBytes.Swap(structureSize));
            byte[] arFilterWheelSpeed  = ByteFormatter.GetBytes(SwapBytes.Swap(filterWheelSpeed));
            byte[] arScanSpeed      = ByteFormatter.GetBytes(SwapBytes.Swap(scanSpeed));
            byte[] arCbHeight       = ByteFormatter.GetBytes(SwapBytes.Swap(cbHeight));
            byte[] arYloc           = ByteFormatter.GetBytes(SwapBytes.Swap(yLoc));
            
            arWCommand.CopyTo(packetData,0);
            arNumColorbars.CopyTo(packetData,2);
            arSheetLength.CopyTo(packetData,4);
            arStructureSize.CopyTo(packetData,8);
            arFilterWheelSpeed.CopyTo(packetData,10);
            arScanSpeed.CopyTo(packetData,12);
            arCbHeight.CopyTo(packetData,16);
            arYloc.CopyTo(packetData,20);
            
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a start measurement Packet for 5 mm
        /// </summary>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket Create5mmMeasurementPacket()
        {
            ushort startMeasCmd = SwapBytes.Swap(CommandFactory.MEASURE_COMMAND);
            ushort numColorbars = SwapBytes.Swap((ushort)1);
            // These values are swapped as raw integers holding the float bit patterns, so the
            // bytes match what the float overloads of Swap produce in
            // CreateStartMeasurementPacket.
            uint   sheetLength  = SwapBytes.Swap((uint)0);                  //not used so zero it out
            ushort structureSize = SwapBytes.Swap((ushort)16);
            ushort filterWheelSpeed = SwapBytes.Swap((ushort)75);           //7.5/sec
            uint scanSpeed = SwapBytes.Swap((uint)1125515264);              //150.0f IEEE
            uint cbHeight = SwapBytes.Swap((uint)1084227584);               //5.0f IEEE
            uint yLoc = SwapBytes.Swap((uint)0);                            //0.0f IEEE
            
            // This uses the same 24-byte layout as CreateStartMeasurementPacket, with fixed
            // values.
            byte[] dataPacket = new byte[24];

            //write commands
            ByteFormatter.GetBytes(startMeasCmd).CopyTo(dataPacket,0);
            ByteFormatter.GetBytes(numColorbars).CopyTo(dataPacket,2);
            ByteFormatter.GetBytes(sheetLength).CopyTo(dataPacket,4);
            ByteFormatter.GetBytes(structureSize).CopyTo(dataPacket,8);
            ByteFormatter.GetBytes(filterWheelSpeed).CopyTo(dataPacket,10);
            ByteFormatter.GetBytes(scanSpeed).CopyTo(dataPacket,12);
            ByteFormatter.GetBytes(cbHeight).CopyTo(dataPacket,16);
            ByteFormatter.GetBytes(yLoc).CopyTo(dataPacket,20);

            return new BCPPacket(dataPacket);
        }

        /// <summary>
        /// Create a Request or Cancel a user place sheet command
        /// </summary>
        /// <param name="usSpeed">Maximum Speed of the head in inches/second</param>
        /// <param name="usMaxXPos">Maximum width of a measurable sheet</param>
        /// <param name="usColorBarHeight">Height of the color bar in mm</param>
        /// <param name="bTolerance">Registration tolerance in mm</param>
        /// <param name="yPos">Hundreths of a ?</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateTrackSheetPacket(ushort usSpeed,
                                                       ushort usMaxXPos,
                                                       ushort usColorBarHeight,
                                                       byte   bTolerance,
                                                       ushort yPos)
        {        
            byte[]  arRequestSheet  = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_TRACKSHEET));
            byte[]  arSpeed         = ByteFormatter.GetBytes(SwapBytes.Swap(usSpeed));
            byte[]  arMaxXPos       = ByteFormatter.GetBytes(SwapBytes.Swap(usMaxXPos));
            byte[]  arColorBarH     = ByteFormatter.GetBytes(SwapBytes.Swap(usColorBarHeight));
            byte[]  arYPos          = ByteFormatter.GetBytes(SwapBytes.Swap(yPos));
            // Layout: command 0-1, speed 2-3, max X 4-5, colour bar height 6-7, tolerance as one
            // byte at 8, then Y position at 9-10. The odd byte puts yPos at an unaligned offset.
            byte[]  packetData      = new byte[11];
        
            arRequestSheet.CopyTo(packetData,0);
            arSpeed.CopyTo(packetData,2);
            arMaxXPos.CopyTo(packetData,4);
            arColorBarH.CopyTo(packetData,6);
            packetData[8] = bTolerance;
            arYPos.CopyTo(packetData,9);

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a start XY measurement packet
        /// </summary>
        /// <param name="fSheetLen">Length of the sheet in mm</param>
        /// <param name="bar">XY Measurement structure describing the ColorBar</param>
        /// <returns></returns>
        public static BCPPacket CreateXYMeasurementPacket(float fSheetLen,
                                                          XYColorbarDef_t bar)
        {
            // Wraps the single bar in an array so that both overloads share one encoder.
            XYColorbarDef_t[] bars = new XYColorbarDef_t[1];
            bars[0] = bar;
            return CreateXYMeasurementPacket(fSheetLen,bars);
        }

        //this is the struct that defines the xy colorbar details.
        //there can be multiple colorbar defined in one pass.
        public struct Dimension_t
        {
            public ushort x,y;
        }

        /// <summary>
        /// The wire form of this struct is built field by field in CreateXYMeasurementPacket, not
        /// from its memory layout. Adding a field needs a matching write and a bigger stride there.
        /// </summary>
        public struct XYColorbarDef_t
        {
            public ushort Size;
            public ushort WheelSpeed;
            public float  ScanSpeed;
            public Dimension_t Pos1;
            public Dimension_t Pos2;
        }

        /// <summary>
        /// Create a start XY measurement packet
        /// </summary>
        /// <param name="fSheetLen">Length of the sheet in mm</param>
        /// <param name="bars">XY Measurement structures describing the ColorBars</param>
        /// <returns></returns>
        public static BCPPacket CreateXYMeasurementPacket(float fSheetLen,
                                                          XYColorbarDef_t[] bars)
        {
            byte[] WCommand  = ByteFormatter.GetBytes(SwapBytes.Swap(CommandFactory.MEASURE_COMMAND_XY));
            // Each bar takes 16 bytes (eight ushort-sized slots): Size, WheelSpeed, a four-byte
            // ScanSpeed and four position words. The eight-byte header holds the command, the bar
            // count and a four-byte sheet length. For two bars the packet is 8 + 2*16 = 40 bytes.
            byte[] data      = new byte[8 + (bars.Length * (sizeof(ushort)*8))];
            // The count is truncated to 16 bits. The loop below uses this same value, so the bar
            // count written and the bars encoded always agree.
            ushort numBars   = (ushort)bars.Length;
             
            //write the header
            WCommand.CopyTo(data,0);

            //write colorbar count
            ByteFormatter.GetBytes(SwapBytes.Swap(numBars)).CopyTo(data,2);
            ByteFormatter.GetBytes(SwapBytes.Swap(fSheetLen)).CopyTo(data,4);

            //write the colorbar info
            for(int i=0;i<numBars;i++)
            {
                // Bar i starts at 8 + 16*i. The offsets +0..+14 below must match the 16-byte
                // stride set in the allocation above.
                int offset = 8 + (i * (sizeof(ushort)*8));
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].Size)).CopyTo(data,offset);
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].WheelSpeed)).CopyTo(data,offset+2);
                // ScanSpeed is a four-byte float, which is why the positions start at offset+8 and
                // not offset+6.
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].ScanSpeed)).CopyTo(data,offset+4);
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].Pos1.x)).CopyTo(data,offset+8);
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].Pos1.y)).CopyTo(data,offset+10);
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].Pos2.x)).CopyTo(data,offset+12);
                ByteFormatter.GetBytes(SwapBytes.Swap(bars[i].Pos2.y)).CopyTo(data,offset+14);
            }

            return new BCPPacket(data);
        }

        /// <summary>
        /// Create a class that will initiate a profile measurement
        /// </summary>
        /// <param name="fScanSpeed">scanning speed in inches/sec from 0.25 - 4.00</param>
        /// <param name="fProfileHeight">The total height of the profile in mm</param>
        /// <param name="fTierLength">An array of floating point numbers defining the bar heights</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateProfileMeasurementPacket(float fScanSpeed, 
                                                               float fProfileHeight, 
                                                               float[] fTierLength)
        {
            if(fTierLength==null){throw new System.NullReferenceException("fTierLength[] is null");}
            
            byte[] WCommand  = ByteFormatter.GetBytes(SwapBytes.Swap(CommandFactory.PROFILE_COMMAND));
            // The 12-byte header is the command (2), scan speed (4), profile height (4) and tier
            // count (2). Each tier then adds four bytes, so three tiers give 24 bytes.
            byte[] data      = new byte[12 + (fTierLength.Length * sizeof(float))];  
            
            //write the header
            WCommand.CopyTo(data,0);

            //write the colorbar info
            ByteFormatter.GetBytes(SwapBytes.Swap(fScanSpeed)).CopyTo(data,2);
            ByteFormatter.GetBytes(SwapBytes.Swap(fProfileHeight)).CopyTo(data,6);
            // Convert.ToUInt16 throws OverflowException when there are more than 65535 tiers, so
            // an oversized tier array is rejected before any tier is written.
            ByteFormatter.GetBytes(SwapBytes.Swap(Convert.ToUInt16(fTierLength.Length))).CopyTo(data,10);
           
            //write the tier lengths
            for(int i=0;i<fTierLength.Length;i++)
            {
                int offset = 12 + i*sizeof(float);
                ByteFormatter.GetBytes(SwapBytes.Swap(fTierLength[i])).CopyTo(data,offset);
            }

            return new BCPPacket(data);
        }

        /// <summary>
        /// Create a "Start Y Pixel Step Alignment Measurement" Packet
        /// </summary>
        /// <returns>Command requesting a  "Start Y Pixel Step Alignment Measurement".</returns>
        public static BCPPacket CreateYPixelStepAlignmentPacket()
        {
            return new BCPPacket(ByteFormatter.GetBytes(SwapBytes.Swap(TRK_Y_PIXEL_STEP_ALIGNMENT)));
         }

        /// <summary>
        /// Create a "Start Y Pixel Step Alignment Measurement" Packet
        /// </summary>
        /// <returns>Command requesting a  "Start Y Pixel Step Alignment Measurement".</returns>
        public static BCPPacket CreateYPixelStepAlignmentPacket(short offset)
        {
            byte[] arWCommand = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_Y_PIXEL_STEP_ALIGNMENT));
            // The signed offset is reinterpreted as ushort so it can be swapped. Two's-complement
            // bits are kept, so -1 is sent as 0xFFFF.
            byte[] arWOffset  = ByteFormatter.GetBytes(SwapBytes.Swap((ushort)offset));
            byte[] packetData = new byte[4];

            arWCommand.CopyTo(packetData,0);
            arWOffset.CopyTo(packetData,2);
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a "Take Paper Stop Measurement" Packet
        /// </summary>
        /// <returns>Command requesting a "Take Paper Stop Measurement."</returns>
        public static BCPPacket CreatePaperStopPacket()
        {
            return new BCPPacket(ByteFormatter.GetBytes(SwapBytes.Swap(TRK_PAPER_STOP)));
        }

        /// <summary>
        /// Create a "Take Paper Stop Measurement for NPT calibration" Packet
        /// </summary>
        /// <returns>Command requesting a "Take Paper Stop Measurement."</returns>
        public static BCPPacket CreatePaperStopPacket(short offset)
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_PAPER_STOP));
            // As with the alignment offset, a negative short is sent by its two's-complement bit
            // pattern.
            byte[] arWOffset    = ByteFormatter.GetBytes(SwapBytes.Swap((ushort)offset));
            byte[] packetData   = new byte[4];

            arWCommand.CopyTo(packetData,0);
            arWOffset.CopyTo(packetData,2);
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create an "Instrument Type" Packet
        /// </summary>
        /// <returns>Command requesting an "Instrument Type."</returns>
        public static BCPPacket CreateInstrumentTypePacket()
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_GET_INSTRUMENT_TYPE));
            byte[] packetData   = new byte[2];

            arWCommand.CopyTo(packetData, 0);

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a "Set DAS Serial Number" command packet
        /// </summary>
        /// <param name="strSerNum">The serial number to store on the DAS card</param>
        /// <returns>Command requesting to set the DAS serial number</returns>
        public static BCPPacket CreateDASSetSerialNumPacket(string strSerNum)
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_SET_PCB_SERIAL_NUM));
            // This is the same 33-byte zero-padded form used for the station serial number: at
            // most 32 characters, then a terminator.
            byte[] serNumBytes  = new Byte[33];     //32 bytes for serial number and 1 byte NULL at end
            byte[] packet       = new byte[arWCommand.Length + serNumBytes.Length];
            
            Array.Clear(serNumBytes,0,33);
            if(strSerNum != null)
            {
                char[] serNumChars = strSerNum.ToCharArray(0,strSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==32) { break; }
                    serNumBytes[i] = (byte)serNumChars[i];
                }
            }
            arWCommand.CopyTo(packet,0);
            serNumBytes.CopyTo(packet,arWCommand.Length);
            return new BCPPacket(packet);
        }

        /// <summary>
        /// Create a "Set Station Serial Number" command packet
        /// </summary>
        /// <param name="strOldSerNum">The Old serial number</param>
        /// <param name="strNewSerNum">The New serial number</param>
        /// <returns>Command requesting to set the station serial number</returns>
        public static BCPPacket CreateStationSetSerialNumPacket(string strOldSerNum, string strNewSerNum)
        {
            byte[] arWCommand    = ByteFormatter.GetBytes(SwapBytes.Swap(SET_SERIAL_NUM));
            // The old serial number comes first on the wire and the new one second. Swapping the
            // arguments would send them the other way round.
            byte[] oldSerNumBytes= new Byte[33];   //32 bytes for serial number and 1 byte NULL at end
            byte[] serNumBytes   = new Byte[33];   //32 bytes for serial number and 1 byte NULL at end
            // Both serial fields are 33 bytes, so the total is 2 + 33 + 33 = 68.
            byte[] packet        = new byte[arWCommand.Length + serNumBytes.Length + serNumBytes.Length];
            
            //old serial number
            Array.Clear(oldSerNumBytes,0,33);
            if(strOldSerNum != null)
            {
                char[] serNumChars = strOldSerNum.ToCharArray(0,strOldSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==32) { break; }
                    oldSerNumBytes[i] = (byte)serNumChars[i];
                }
            }

            //new serial number
            Array.Clear(serNumBytes,0,33);
            if(strNewSerNum != null)
            {
                char[] serNumChars = strNewSerNum.ToCharArray(0,strNewSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==32) { break; }
                    serNumBytes[i] = (byte)serNumChars[i];
                }
            }

            arWCommand.CopyTo(packet,0);
            oldSerNumBytes.CopyTo(packet,arWCommand.Length);
            // The new serial number follows the old one, starting at byte 35.
            serNumBytes.CopyTo(packet,arWCommand.Length + serNumBytes.Length);
            return new BCPPacket(packet);
        }

        /// <summary>
        /// Create a "Set Tracking Assembly Serial Number" command packet
        /// </summary>
        /// <param name="strSerNum">The serial number to store on the Tracking assembly</param>
        /// <returns>Command requesting to set the instrument serial number</returns>
        public static BCPPacket CreateTrackingSetSerialNumPacket(string strSerNum)
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_BOARD_SERIAL_NUM));
            // This field has no fixed width. It is sized to the string plus one zero terminator,
            // so "AB" gives a three-byte field and a five-byte packet, and null a single zero byte.
            byte[] serNumBytes  = new Byte[(strSerNum == null ? 0 : strSerNum.Length) + 1];   //name field + NULL end
            byte[] packet       = new byte[arWCommand.Length + serNumBytes.Length];
            
            Array.Clear(serNumBytes,0,serNumBytes.Length);
            if(strSerNum != null)
            {
                char[] serNumChars = strSerNum.ToCharArray(0,strSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==serNumBytes.Length) { break; }
                    serNumBytes[i] = (byte)serNumChars[i];
                }
            }
            arWCommand.CopyTo(packet,0);
            serNumBytes.CopyTo(packet,arWCommand.Length);
            return new BCPPacket(packet);
        }

        /// <summary>
        /// Create a "Set Tracking Assembly NCIS Serial Number" command packet
        /// </summary>
        /// <param name="strSerNum">The NCIS serial number to store on the Tracking assembly</param>
        /// <returns>Command requesting to set the instrument serial number</returns>
        public static BCPPacket CreateTrackingNCISSetSerialNumPacket(string strSerNum)
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCIS_BOARD_SERIAL_NUM));
            // As with the tracking board, the field is the string length plus a trailing zero
            // byte.
            byte[] serNumBytes  = new Byte[(strSerNum == null ? 0 : strSerNum.Length) + 1];   //name field + NULL end
            byte[] packet       = new byte[arWCommand.Length + serNumBytes.Length];
            
            Array.Clear(serNumBytes,0,serNumBytes.Length);
            if(strSerNum != null)
            {
                char[] serNumChars = strSerNum.ToCharArray(0,strSerNum.Length);
                for (int i=0;i<serNumChars.Length;i++){
                    if(i==strSerNum.Length) { break; }
                    serNumBytes[i] = (byte)serNumChars[i];
                }
            }
            arWCommand.CopyTo(packet,0);
            serNumBytes.CopyTo(packet,arWCommand.Length);
            return new BCPPacket(packet);
        }

        /// <summary>
        /// Create a "Set Instrument Type" Packet
        /// </summary>
        /// <param name="type">Type to set the instrument to.</param>
        /// <returns>Command requesting a "Set Instrument Type".</returns>
        public static BCPPacket CreateInstrumentTypePacket(byte type)
        {
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(DAS_SET_INSTRUMENT_TYPE));
            byte[] packetData   = new byte[3];

            arWCommand.CopyTo(packetData,0);
            packetData[2] = type;

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a Move X Motor Packet
        /// </summary>
        /// <param name="x_mm">The x position to move the head to in mm</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateMoveXMotorPacket(float x_mm)
        {
            byte[] packetData       = new byte[4];
            byte[] arWCommand       = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_MOVE_X_MOTOR));
            // The position goes on the wire in tenths of a millimetre as a signed 16-bit value,
            // for example 12.34 mm becomes 123. The cast truncates toward zero, and values beyond
            // the short range are not checked.
            short  x_tenthmm_val    = (short)(x_mm*10.0f);
            byte[] arXPos           = ByteFormatter.GetBytes(SwapBytes.Swap(x_tenthmm_val));
            
            arWCommand.CopyTo(packetData,0);
            arXPos.CopyTo(packetData,2);
            
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create a Move Y Motor Packet
        /// </summary>
        /// <param name="y_mm">The y position to move the head to in mm</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateMoveYMotorPacket(float y_mm)
        {
            byte[] packetData   = new byte[4];
            byte[] arWCommand   = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_MOVE_Y_MOTOR));
            // Y uses hundredths of a millimetre while X uses tenths, for example 1.5 mm becomes
            // 150. The short range limits Y to about ±327 mm. The product is rounded to two
            // decimals before the cast, so the float error does not turn 2.1 mm into 209.
            short  y_hundredthmm_val = (short)Math.Round(y_mm*100.0f, 2);
            byte[] arYPos       = ByteFormatter.GetBytes(SwapBytes.Swap(y_hundredthmm_val));

            arWCommand.CopyTo(packetData,0);
            arYPos.CopyTo(packetData,2);

            return new BCPPacket(packetData);
        }

        public static BCPPacket CreateMoveRelativeToSheetEdgePacket(ERelativeToSheetEdge rel,float x_mm, float y_mm)
        {
            // Layout: command 0-1, reference byte at 2, X at 3-4, Y at 5-6.
            byte[] packetData   = new byte[7];
            byte[] pktHeader    = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_MOVE_REL_TO_SHEET_EDGE));
            // This uses the same scaling as the single-axis moves: X in tenths of a millimetre, Y
            // in hundredths, for example x=10 becomes 100 and y=2 becomes 200; Y is rounded to two
            // decimals first, as in CreateMoveYMotorPacket.
            short  x_tenthmm_val= (short)(x_mm*10.0f);
            short  y_hundredthmm_val = (short)Math.Round(y_mm*100.0f, 2);
            byte[] arXPos       = ByteFormatter.GetBytes(SwapBytes.Swap(x_tenthmm_val));
            byte[] arYPos       = ByteFormatter.GetBytes(SwapBytes.Swap(y_hundredthmm_val));

            pktHeader.CopyTo(packetData,0);
            packetData[2] = (byte)rel;
            arXPos.CopyTo(packetData,3);
            arYPos.CopyTo(packetData,5);

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create SetNCISHeadRemovedStatus packet
        /// </summary>
        /// <param name="bRemoved">Flag indicating status</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateSetNCISHeadRemovedStatusPacket(bool bRemoved)
        {
            byte[] packetData       = new byte[3];
            byte[] pktHeader        = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCISHEADREMOVED));

            pktHeader.CopyTo(packetData,0);
            // The status is a single byte, 1 for removed and 0 otherwise. The get packet uses the
            // same command with no data byte.
            packetData[2] = (byte)( (bRemoved==true) ? 1 : 0);

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create GetNCISHeadRemovedStatus packet
        /// </summary>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateGetNCISHeadRemovedStatusPacket()
        {
            byte[] packetData       = new byte[2];
            byte[] pktHeader        = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCISHEADREMOVED));

            pktHeader.CopyTo(packetData,0);
            
            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create NCISDumpFrames packet
        /// </summary>
        /// <param name="usNumScans">Number of NCIS Scans to take and save</param>
        /// <param name="bTakeReading">Flag indicating whether or not to have read the instrument</param>
        /// <param name="format">The format of the response packet.</param>
        /// <param name="illum">The light source to measure with.</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateNCISDumpFramesPacket(ushort usNumScans,bool bTakeReading,ENcisDumpFmt format,ENcisIllum illum)
        {
            // Layout: command 0-1, scan count 2-3, take-reading flag at 4, format at 5,
            // illumination at 6. The shorter overload omits the last byte.
            byte[] packetData       = new byte[7];
            byte[] pktHeader        = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCIS_DUMP_FRAMES));
            byte[] pktScans         = ByteFormatter.GetBytes(SwapBytes.Swap(usNumScans));

            pktHeader.CopyTo(packetData,0);
            pktScans.CopyTo(packetData,2);
            packetData[4] = (bTakeReading==true) ? (byte)1 : (byte)0;
            packetData[5] = (byte)format;
            packetData[6] = (byte)illum;

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create NCISDumpFrames packet
        /// </summary>
        /// <param name="usNumScans">Number of NCIS Scans to take and save</param>
        /// <param name="bTakeReading">Flag indicating whether or not to have read the instrument</param>
        /// <param name="format">The format of the response packet.</param>
        /// <returns>BCP packet of this command</returns>
        public static BCPPacket CreateNCISDumpFramesPacket(ushort usNumScans,bool bTakeReading,ENcisDumpFmt format)
        {
            byte[] packetData       = new byte[6];
            byte[] pktHeader        = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCIS_DUMP_FRAMES));
            byte[] pktScans         = ByteFormatter.GetBytes(SwapBytes.Swap(usNumScans));

            pktHeader.CopyTo(packetData,0);
            pktScans.CopyTo(packetData,2);
            packetData[4] = (bTakeReading==true) ? (byte)1 : (byte)0;
            packetData[5] = (byte)format;

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create NCISCollectScanData packet
        /// </summary>
        /// <param name="bEnableCapture">Whether or not to start/stop scan capture</param>
        /// <param name="usStartPos">Start location of sheet</param>
        /// <returns>BCP Packet</returns>
        public static BCPPacket CreateNCISCollectScanDataPacket(bool bEnableCapture, ushort usStartPos)
        {
            // Layout: command 0-1, capture flag at 2, start position at 3-4.
            byte[] packetData   = new byte[5];
            byte[] pktHeader    = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCIS_COLLECT_SCAN_DATA));
            byte[] pktStartPos  = ByteFormatter.GetBytes(SwapBytes.Swap(usStartPos));

            pktHeader.CopyTo(packetData,0);
            packetData[2] = (bEnableCapture==true) ? (byte)1 : (byte)0;
            pktStartPos.CopyTo(packetData,3);

            return new BCPPacket(packetData);
        }

        /// <summary>
        /// Create NCISCollectScanData packet
        /// </summary>
        /// <param name="bEnableCapture">Whether or not to start/stop scan capture</param>
        /// <param name="usStartPos">Start location of sheet</param>
        /// <param name="illum">source to measure with</param>
        /// <returns>BCP Packet</returns>
        public static BCPPacket CreateNCISCollectScanDataPacket(bool bEnableCapture, ushort usStartPos,ENcisIllum illum)
        {
            // This adds an illumination byte at 5 to the five-byte form.
            byte[] packetData   = new byte[6];
            byte[] pktHeader    = ByteFormatter.GetBytes(SwapBytes.Swap(TRK_NCIS_COLLECT_SCAN_DATA));
            byte[] pktStartPos  = ByteFormatter.GetBytes(SwapBytes.Swap(usStartPos));

            pktHeader.CopyTo(packetData,0);
            packetData[2] = (bEnableCapture==true) ? (byte)1 : (byte)0;
            pktStartPos.CopyTo(packetData,3);
            packetData[5] = (byte)illum;

            return new BCPPacket(packetData);
        }
        #endregion
    }
}
