using System;
using System.IO;

using AlraLio.BCP.Utility;

namespace AlraLio.BCP
{
	/// <summary>
	/// Reads BCP frames, one packet at a time, from a stream such as the instrument's socket.
	/// Disposing it closes the stream.
	/// </summary>
	public class BCPInputStream : IDisposable
	{
		private Stream m_stream;

		public BCPInputStream( Stream stream )
		{
			if ( stream == null )
				throw new System.ArgumentNullException( "stream" );
			m_stream = stream;
		}

		/// <summary>
		/// Reads the next frame, waiting until all of it has arrived.
		/// </summary>
		/// <returns>the packet, or null when the stream ends before a new frame begins</returns>
		/// <exception cref="System.IO.EndOfStreamException">the stream ended inside a frame</exception>
		public BCPPacket ReadNextBCPPacket()
		{
			byte[] length = new byte[2];
			int iRead = m_stream.Read( length, 0, length.Length );

			if ( iRead == 0 )
				return null;
			ReadFully( length, iRead );

			byte[] payload = new byte[ SwapBytes.Swap( ByteFormatter.GetUShort( length ) ) ];
			ReadFully( payload, 0 );
			return new BCPPacket( payload );
		}

		private void ReadFully( byte[] buf, int iOffset )
		{
			while ( iOffset < buf.Length )
			{
				int iRead = m_stream.Read( buf, iOffset, buf.Length - iOffset );
				if ( iRead == 0 )
					throw new EndOfStreamException( "The stream ended inside a BCP packet" );
				iOffset += iRead;
			}
		}

		public void Dispose()
		{
			m_stream.Close();
		}
	}
}
