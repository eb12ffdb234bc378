/*
 * Evaluates a value at an integer wavelength by Lagrange polynomial interpolation over neighbours
 * 10 and 30 away. Y values come from the stored points and X values from a fixed 400 to 700 grid
 * in steps of 10, and a few wavelengths above 640 are remapped to other slots of the Y array.
 */
namespace AlraLio.IntelliTraxBCP.Interpolation
{
	/// <summary>
	/// Summary description for LaGrangeInterpolation.
	/// </summary>
	public class LaGrangeInterpolation : InterpolationBase
	{

		public LaGrangeInterpolation() : base()
		{
		}
		
		public override double FindInterpolatedPoint(int iCoordX)
		{
			double[] arrYCoords;
			double[] arrXCoords;
            // Only the Y array is kept; the X array and the returned count are discarded because
            // the fixed grid replaces them.
            InitializeCoordinates(out arrYCoords, out arrXCoords);
		
			// return full set of xcoords (missing values included)
			arrXCoords = GetFullXCoordArray();

			double dInterpolatedPoint;

			// Below 690 the four nodes x-30, x-10, x+10 and x+30 are used; from 690 up only three,
			// as x+30 would lie past the 700 end of the grid. For x 690 the nodes are 660, 680 and
			// 700.
			if (iCoordX < 690)
			{
				// use 4-point interpolation
				dInterpolatedPoint = FindInterpolatedPointFrom4Points(arrXCoords, arrYCoords, iCoordX);
			}
			else
			{
				// use 3-point interpolation (left and right only)
				dInterpolatedPoint = FindInterpolatedPointFrom3Points(arrXCoords, arrYCoords, iCoordX);
			}
			
			return dInterpolatedPoint;
		}


		private double[] GetFullXCoordArray()
		{
			// return full set of wavelengths
			double[] arrXCoords = new double[31];

			for (int i = 0; i < 31; i++)
			{
				arrXCoords[i] = 400 + (i * 10);
			}

			return arrXCoords;
		}

		/// <summary>
		/// Up to 640 the wavelength is looked up directly; 660, 680 and 700 are read from the slots
		/// for 650, 660 and 670, and any other value gives -1.
		/// </summary>
		private int GetIndexWithMissingValues(int iCoordX)
		{
			// return full set of wavelengths, with missing values
			if (iCoordX <= 640)
			{
				return ReflConverter.GetIndexBasedOnWaveLength(iCoordX);
			}
			else if (iCoordX == 660)
			{
				return ReflConverter.GetIndexBasedOnWaveLength(650);
			}
			else if (iCoordX == 680)
			{
				return ReflConverter.GetIndexBasedOnWaveLength(660);
			}
			else if (iCoordX == 700)
			{
				return ReflConverter.GetIndexBasedOnWaveLength(670);
			}
			return -1;
		}

		private double FindInterpolatedPointFrom3Points(double[] arrXCoords, double[] arrYCoords, int iCoordX)
		{
			// use 3 points for interpolation

			double dP0 = arrYCoords[GetIndexWithMissingValues(iCoordX - 30)];
			double dP1 = arrYCoords[GetIndexWithMissingValues(iCoordX - 10)];
			double dP2 = arrYCoords[GetIndexWithMissingValues(iCoordX + 10)];

			double d0 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX - 30)];
			double d1 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX - 10)];
			double d2 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX + 10)];

			double dX = iCoordX;
			// For nodes 20 apart with x 10 past the middle one, as 690 from 660, 680 and 700, the
			// weights are -1/8, 3/4 and 3/8, summing to 1.
			double dY0 = dP0 * (dX - d1) * (dX - d2) / ((d0 - d1) * (d0 - d2));
			double dY1 = dP1 * (dX - d0) * (dX - d2) / ((d1 - d0) * (d1 - d2));
			double dY2 = dP2 * (dX - d0) * (dX - d1) / ((d2 - d0) * (d2 - d1));

			return (dY0 + dY1 + dY2);
		}

		private double FindInterpolatedPointFrom4Points(double[] arrXCoords, double[] arrYCoords, int iCoordX)
		{
			// use 4 points for interpolation

			double dP0 = arrYCoords[GetIndexWithMissingValues(iCoordX - 30)];
			double dP1 = arrYCoords[GetIndexWithMissingValues(iCoordX - 10)];
			double dP2 = arrYCoords[GetIndexWithMissingValues(iCoordX + 10)];
			double dP3 = arrYCoords[GetIndexWithMissingValues(iCoordX + 30)];

			double d0 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX - 30)];
			double d1 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX - 10)];
			double d2 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX + 10)];
			double d3 = arrXCoords[ReflConverter.GetIndexBasedOnWaveLength(iCoordX + 30)];

			double dX = iCoordX;
			// For nodes 20 apart with x midway between the middle two, as 650 from 620, 640, 660
			// and 680, the weights are -1/16, 9/16, 9/16 and -1/16.
			double dY0 = dP0 * ((dX - d1) * (dX - d2) * (dX - d3)) / ((d0 - d1) * (d0 - d2) * (d0 - d3));
			double dY1 = dP1 * ((dX - d0) * (dX - d2) * (dX - d3)) / ((d1 - d0) * (d1 - d2) * (d1 - d3));
			double dY2 = dP2 * ((dX - d0) * (dX - d1) * (dX - d3)) / ((d2 - d0) * (d2 - d1) * (d2 - d3));
			double dY3 = dP3 * ((dX - d0) * (dX - d1) * (dX - d2)) / ((d3 - d0) * (d3 - d1) * (d3 - d2));

			return (dY0 + dY1 + dY2 + dY3);
		}
	}
}
