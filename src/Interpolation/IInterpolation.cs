namespace AlraLio.IntelliTraxBCP.Interpolation
{
	/// <summary>
	/// Summary description for IInterpolation.
	/// </summary>
	public interface IInterpolation
	{
		/// <summary>
		/// X is an integer coordinate along the sheet.
		/// </summary>
		double FindInterpolatedPoint ( int iCoordX );
		void Clear();
		void AddPoint(ReflPoint point);
	}
}
