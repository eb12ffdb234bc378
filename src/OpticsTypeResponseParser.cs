using System;

using AlraLio.BCP.Utility;
using AlraLio.IntelliTraxBCP.Commands;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for OpticsTypeResponseParser.
	/// </summary>
	public class OpticsTypeResponseParser
	{

		private EOpticsTypeRespond m_opticsType;
		

		/// <summary>
		/// Constructor for OpticsTypeResponseParser
		/// </summary>
		/// <param name="pp"></param>
		/// <exception cref="System.ArgumentException">argument must be an optics type response packet</exception>
		public OpticsTypeResponseParser( IntelliTraxPacketParser pp )
		{
			// Only the first payload byte is read, and an empty payload throws; the value is cast
			// to EOpticsTypeRespond without checking.
			if ( pp.GetCommandID () != CommandFactory.DAS_GET_OPTICS_TYPE )
				throw new System.ArgumentException("argument is not an optics type");
			m_opticsType = (EOpticsTypeRespond) ( pp.GetPayload()[0] );

		}
		
		/// <summary>
		/// retrieves the Optics Type enumeration
		/// </summary>
		/// <returns></returns>
		virtual public  EOpticsTypeRespond GetOpticsType()
		{
			return m_opticsType;
		}
	}
}
