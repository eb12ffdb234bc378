namespace AlraLio.IntelliTraxBCP.Interpolation
{
	/// <summary>
	/// Summary description for IInterpolation.
	/// </summary>
	public interface IInterpolation
	{
		double FindInterpolatedPoint ( int iCoordX );
		void Clear();
		void AddPoint(ReflPoint point);
	}
}
