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
			// and the error is swallowed.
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

			// May return null if the read threw, because OnRun discards every exception.
			return w.GetPacketParsers ();
		}

		private class Worker 
		{
			private ushort m_commandComplete;
			private IntelliTraxPacketParserReader m_reader;
			private IntelliTraxPacketParser [] m_packetParsers;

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
				catch {}
			}

			/// <summary>
			/// returns the packet parsers from the reader if reader.ReadPacketParser
			/// did not abort.
			/// </summary>
			/// <returns></returns>
			public IntelliTraxPacketParser[] GetPacketParsers() 
			{
				return m_packetParsers;
			}
		}
	}

}
