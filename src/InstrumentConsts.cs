namespace AlraLio.IntelliTraxBCP
{
	/// <summary>
	/// Summary description for InstrumentConsts.
	/// </summary>
	public class InstrumentConsts
	{
		/// <summary>
		/// TCP port number used to reach the instrument.
		/// </summary>
		public const int PORT_NUMBER = 4900;

		public InstrumentConsts()
		{
		}
	}
}
