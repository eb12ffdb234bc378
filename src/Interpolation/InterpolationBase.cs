/*
 * Keeps a sorted list of ReflPoint samples shared by the interpolation subclasses, which copy it
 * into parallel X and Y arrays before each evaluation.
 */
using System;
using System.Collections;


namespace AlraLio.IntelliTraxBCP.Interpolation
{
	/// <summary>
	/// Summary description for InterpolationBase.
	/// </summary>
	public abstract class InterpolationBase : IInterpolation
	{
        private ArrayList m_reflPoints;

      
        private ArrayList ReflPoints { get { return m_reflPoints; } }


		public abstract double FindInterpolatedPoint(int iCoordX);
		

        public InterpolationBase()
        {
            m_reflPoints = new ArrayList();
        }

        public void Clear()
        {
            ReflPoints.Clear();
        }

        public void AddPoint(ReflPoint point)
        {
            ReflPoints.Add(point);
            // Re-sorting after each add keeps the list in ReflPoint's own order, so callers may
            // add points in any order.
            ReflPoints.Sort();
        }

        /// <summary>
        /// Fills both arrays in list order and returns the point count; zero points give empty
        /// arrays.
        /// </summary>
        protected int InitializeCoordinates(out double[] arrYCoords, out double[] arrXCoords)
        {
            // initialize x- and y-coordinates
            int iNumPoints = ReflPoints.Count;
            arrYCoords = new double[iNumPoints];
            arrXCoords = new double[iNumPoints];

            for (int i = 0; i < iNumPoints; i++)
            {
                arrXCoords[i] = ((ReflPoint)ReflPoints[i]).X;
                arrYCoords[i] = ((ReflPoint)ReflPoints[i]).Y;
            }

            return iNumPoints;
        }
	}
}
