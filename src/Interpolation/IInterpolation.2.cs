namespace AlraLio.IntelliTraxBCP.Interpolation
{
    public interface IInterpolation
    {
        void Clear();

        void AddPoint(ReflPoint point);

        /// <summary>
        /// X is an integer coordinate along the sheet.
        /// </summary>
        double FindInterpolatedPoint(int iCoordX);

    }
}
