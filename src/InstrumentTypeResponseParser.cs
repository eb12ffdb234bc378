using System;
using AlraLio.IntelliTraxBCP.Commands;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for InstrumentTypeResponseParser.
	/// </summary>
	public class InstrumentTypeResponseParser
	{

		private EInstrType m_instrumentType;
		
		/// <summary>
		/// Constructor for InstrumentTypeResponseParser
		/// </summary>
		/// <param name="pp"></param>
		/// <exception cref="System.ArgumentException">argument must be an instrument type response packet</exception>
		public InstrumentTypeResponseParser( IntelliTraxPacketParser pp )
		{
			// Only the first payload byte is read, and an empty payload throws
			// IndexOutOfRangeException; pp must not be null.
			if ( pp.GetCommandID () != CommandFactory.GETDASINFO_COMMAND )
				throw new System.ArgumentException("argument is not an instrument type command");

			// The byte is cast without checking, so a value outside EInstrType comes through as an
			// unnamed enum value.
			m_instrumentType = (EInstrType) ( pp.GetPayload()[0] );
		}
		
		/// <summary>
		/// retrieves the instrument type enumeration
		/// </summary>
		/// <returns></returns>
		virtual public  EInstrType GetInstrumentType()
		{
			return m_instrumentType;
		}
	}
}
