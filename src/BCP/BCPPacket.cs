using System;

using AlraLio.BCP.Utility;

namespace AlraLio.BCP
{
	/// <summary>
	/// A BCP packet: the payload (the command word and its data), framed on the wire by a
	/// two-byte payload length, high byte first.
	/// </summary>
	public class BCPPacket : IBCPPacket
	{
		private byte[] m_payload;

		public BCPPacket( byte[] payload )
		{
			Init( payload );
		}

		protected BCPPacket()
		{
		}

		protected void Init( byte[] payload )
		{
			m_payload = payload;
		}

		/// <summary>
		/// retrieves the payload, without the length that frames it
		/// </summary>
		/// <returns></returns>
		public byte[] GetPayload()
		{
			return m_payload;
		}

		/// <summary>
		/// retrieves the frame: the payload length, high byte first, then the payload
		/// </summary>
		/// <returns></returns>
		public byte[] GetPacket()
		{
			byte[] packet = new byte[ m_payload.Length + 2 ];

			ByteFormatter.GetBytes( SwapBytes.Swap( Convert.ToUInt16( m_payload.Length ) ) ).CopyTo( packet, 0 );
			m_payload.CopyTo( packet, 2 );
			return packet;
		}
	}
}
