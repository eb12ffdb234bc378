using System;

namespace AlraLio.IntelliTraxBCP.Interpolation
{
	/// <summary>
	/// Summary description for CubicSpline.
	/// </summary>
	public class CubicSpline : InterpolationBase
	{

		public CubicSpline() : base()
		{
		}
		
		/// <summary>
		/// The x values must be strictly increasing and there must be at least two points, or the
		/// divisions break; 1e30 for both end slopes selects the natural spline.
		/// </summary>
		override public double FindInterpolatedPoint(int iCoordX)
		{
			double[] arrYValues;
			double[] arrXValues;

			int iNumVals =  InitializeCoordinates( out arrYValues, out arrXValues);
						
			double [] arrSecondDerivValues = new double [iNumVals];
			
			spline (arrXValues, 
				arrYValues, 
				iNumVals,
				1e30, 
				1e30,
				arrSecondDerivValues);

			double dSpline;
			dSpline = splint ( arrXValues, arrYValues, arrSecondDerivValues, iNumVals, iCoordX ) ;
			
			// Writes each result to the console.
			Console.WriteLine ( "x = {0}, y = {1}", iCoordX, dSpline );


			return dSpline;
		}


		private void spline ( double [] x, 
			double [] y,
			int n,
			double yp1,
			double ypn, 
			double [] y2 )
			/*******************************************************************************
				Given arrays x[0..n-1] and y[0..n-1] containing a tabulated function, i.e., 
				y -i = f(x -i), with x0 <x1 ... <x n-1, and given values yp1 and ypn for the 
				first derivative of the interpolating function at points 0 and n-1, respectively, 
				this routine returns an array y2[0..n-1] that contains the second derivatives
				of the interpolating function at the tabulated points x -i. If yp1 and/or ypn 
				are equal to 1e30 or larger, the routine is signaled to set the corresponding 
				boundary condition for a natural spline, with zero second derivative on that 
				boundary.

			*******************************************************************************/
		{
			int i, k;
			double p, qn, sig, un;
			double[] u = new double[n-1];

			if (yp1 > 0.99e30)
				y2[0] = u[0] = 0.0;
			else {
				y2[0] = -0.5;
				u[0]=(3.0/(x[1]-x[0]))*((y[1]-y[0])/(x[1]-x[0])-yp1);
			}
			for (i=1;i<n-1;i++) {
				sig=(x[i]-x[i-1])/(x[i+1]-x[i-1]);
				p=sig*y2[i-1]+2.0;
				y2[i]=(sig-1.0)/p;
				u[i]=(y[i+1]-y[i])/(x[i+1]-x[i]) - (y[i]-y[i-1])/(x[i]-x[i-1]);
				u[i]=(6.0*u[i]/(x[i+1]-x[i-1])-sig*u[i-1])/p;
			}
			if (ypn > 0.99e30)
				qn=un=0.0;
			else {
				qn=0.5;
				un=(3.0/(x[n-1]-x[n-2]))*(ypn-(y[n-1]-y[n-2])/(x[n-1]-x[n-2]));
			}
			y2[n-1]=(un-qn*u[n-2])/(qn*y2[n-2]+1.0);
			for (k=n-2;k>=0;k--)
				y2[k]=y2[k]*y2[k+1]+u[k];
		}

		private Double splint( double [] xa , 
			double [] ya, 
			double [] y2a,
			int n, 
			double x)
		{
			int k,khi,klo;
			double h,b,a;

			klo=0;
			khi=n-1;
			while (khi-klo > 1) {
				// A binary search that keeps xa[klo] <= x < xa[khi]; x values outside the table
				// are extrapolated from the end interval.
				k=((khi+klo+2)>>1) - 1;
				if (xa[k] > x) 
					khi=k;
				else 
					klo=k;
			}
			h=xa[khi]-xa[klo];

			a=(xa[khi]-x)/h;
			b=(x-xa[klo])/h;
			// A and b are the linear weights, and the cubic terms add the second-derivative
			// correction; when x equals xa[klo] the result is ya[klo].
			return a*ya[klo]+b*ya[khi]+((a*a*a-a)*y2a[klo]+(b*b*b-b)*y2a[khi])*(h*h)/6.0;
		}
	}
}
