namespace AlraLio.BCP
{
	/// <summary>
	/// A packet of the BCP protocol.
	/// </summary>
	public interface IBCPPacket
	{
		/// <summary>
		/// retrieves the whole packet as it goes on the wire
		/// </summary>
		byte[] GetPacket();
	}
}
