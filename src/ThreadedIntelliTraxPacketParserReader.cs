using System;
using System.Threading;

namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for ThreadedIntelliTraxPacketParserReader.
	/// </summary>
	public class ThreadedIntelliTraxPacketParserReader
	{
		private IntelliTraxPacketParserReader m_intelliTraxPacketParserReader;

		public ThreadedIntelliTraxPacketParserReader ( IntelliTraxPacketParserReader intelliTraxPacketParserReader)
		{
			m_intelliTraxPacketParserReader = intelliTraxPacketParserReader;
		}

		public IntelliTraxPacketParser [] ReadPacketParser ( ushort commandComplete, int iMSTimeout ) 
		{
			// The reader is not checked for null here; a null one makes the worker's call fail,
			// and that error is thrown as "Read Failed".
			Worker w = new Worker (m_intelliTraxPacketParserReader, commandComplete );
			Thread t = new Thread ( new ThreadStart (w.OnRun ));
			
			t.Name = "PacketParserReaderThread";
			t.IsBackground = true; 
			
			t.Start ();
			// On timeout the thread is aborted and any packets read so far are thrown away.
			if ( t.Join ( iMSTimeout ) == false)
			{
				t.Abort(); 
				throw (new System.ApplicationException("Read Timeout"));
			}

			return w.GetPacketParsers ();
		}

		private class Worker 
		{
			private ushort m_commandComplete;
			private IntelliTraxPacketParserReader m_reader;
			private IntelliTraxPacketParser [] m_packetParsers;
			private Exception m_exception;

			public Worker ( IntelliTraxPacketParserReader reader, 
				ushort commandComplete)
			{
				m_commandComplete = commandComplete;
				m_reader = reader;
			}
			/// <summary>
			/// reads the next packet parser.
			/// </summary>
			public void OnRun()
			{
				try
				{
					m_packetParsers = m_reader.ReadPacketParser ( m_commandComplete );
				} 
				catch ( Exception e )
				{
					m_exception = e;
				}
			}

			/// <summary>
			/// returns the packet parsers from the reader if reader.ReadPacketParser
			/// did not abort.
			/// </summary>
			/// <returns></returns>
			/// <exception cref="System.ApplicationException">"Read Failed", with the reader's error as inner exception</exception>
			public IntelliTraxPacketParser[] GetPacketParsers() 
			{
				if ( m_exception != null )
					throw new System.ApplicationException( "Read Failed", m_exception );
				return m_packetParsers;
			}
		}
	}

}
