using AlraLio.IntelliTraxBCP.Interpolation;
using Xunit;

namespace AlraLio.IntelliTraxBCP.Tests
{
	public class InterpolationTests
	{
		private delegate double Curve( int iWaveLength );

		/// <summary>
		/// The curve sampled at 400-700 nm, with 650, 670 and 690 nm left at 0.
		/// </summary>
		private static double[] Sample( Curve curve )
		{
			double[] refls = new double[31];
			for ( int i = 0; i < 31; i++ )
				refls[i] = i == 25 || i == 27 || i == 29 ? 0 : curve( 400 + 10 * i );
			return refls;
		}

		private static void AssertRebuilt( ReflConverter converter, Curve curve )
		{
			double[] result = converter.GetInterpolatedReflectances( Sample( curve ) );
			for ( int i = 0; i < 31; i++ )
				Assert.Equal( curve( 400 + 10 * i ), result[i], 9 );
		}

		[Fact]
		public void ConverterRebuilds650670And690()
		{
			// Four-point and three-point LaGrange interpolation are exact on a quadratic.
			ReflConverter converter = ReflConverter.GetDefaultReflConverter();
			AssertRebuilt( converter, w => 0.001 * ( w - 600 ) * ( w - 600 ) + 0.02 * w );
			// The driver is cleared between curves.
			AssertRebuilt( converter, w => 90 - 0.1 * w );

			// A natural cubic spline gives back a straight line.
			AssertRebuilt( new ReflConverter( new CubicSpline() ), w => 10 + 0.1 * w );
		}
	}
}
