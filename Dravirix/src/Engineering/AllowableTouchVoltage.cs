/*
 * Maps a time in seconds to an allowable voltage for one of ten curves chosen by an
 * AllowableTouchVoltageCurve value. Six curves are rational-function fits in t, √t or ln t, valid
 * from 0.1 to 5 s. The other four are step tables valid from 0.01 to 10 s. The only public entry
 * point, AllowableVoltage, sends the time to the matching private static function. That function
 * checks the range against the shared Tolerance margin and throws a plain System.Exception when
 * the time is outside it. The class holds no instance state, so callers use only the static
 * method.
 */
using System;

namespace Dravirix.Engineering
{
	using Math = System.Math;
	/// <summary>
	/// Summary description for AllowableTouchVoltage.
	/// </summary>
	public abstract class AllowableTouchVoltage
	{
		// EG-0
		private static double EG0TranmissionUrban(double t)
		{
			// The Tolerance margin lets the boundary times 0.1 and 5.0 pass despite floating-point
			// rounding in the caller.
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// Coefficients a0 to a5 form the numerator and b1 to b5 the denominator. The
			// denominator's constant term is fixed at 1, so at t = 1, where ln t = 0, the result
			// is exactly a0, about 799.4.
			double a0 = 799.42725;
			double a1 = -151.06911;
			double a2 = 2134.7725;
			double a3 = -2465.5817;
			double a4 = 957.22069;
			double a5 = -54.963953;
			double b1 = 2.439744;
			double b2 = 2.1390046;
			double b3 = -0.37795247;
			double b4 = -0.062680222;
			double b5 = 0.072177248;
	
			// Both polynomials are in ln t, not t. The range check guarantees t is at least about
			// 0.1, so Math.Log always gets a positive argument. At t = e, where ln t = 1, the
			// numerator is the sum of the a's, about 1219.8, and the denominator is 1 plus the sum
			// of the b's, about 5.21, giving roughly 234.1.
			return (a0 + a1 * Math.Log(t) + a2 * Math.Pow(Math.Log(t),2)
		        + a3 * Math.Pow(Math.Log(t),3) + a4 * Math.Pow(Math.Log(t),4) + a5 * Math.Pow(Math.Log(t),5))
		        / (1 + b1 * Math.Log(t) + b2 * Math.Pow(Math.Log(t),2) + b3 * Math.Pow(Math.Log(t),3)
				+ b4 * Math.Pow(Math.Log(t),4) + b5 * Math.Pow(Math.Log(t),5));
		}

		/// <summary>
		/// Rational fit in t itself, valid for 0.1 to 5 s. At t = 1 the numerator sums to 2153.8
		/// and the denominator to 2.525, giving about 853.
		/// </summary>
		private static double EG0DistributionUrban(double t)
		{
			// This is the same bound test as the other fitted curves. A time such as 0.05 throws,
			// while a value a few ulps past 5.0 still passes because of the margin.
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// The a coefficients multiply t^0 to t^5 in the numerator, and the b coefficients
			// multiply t^1 to t^5 in the denominator.
			double a0 = 8220.3651;
			double a1 = -16049.118;
			double a2 = -3233.5941;
			double a3 = 22189.669;
			double a4 = -17347.089;
			double a5 = 8373.5787;
			double b1 = 6.8997717;
			double b2 = -48.174695;
			double b3 = 109.8737;
			double b4 = -118.88136;
			double b5 = 51.807561;

			// Both polynomials are fifth degree in t itself. Each term gets its own Math.Pow call,
			// so changing one coefficient affects only that power.
			return (a0 + a1 * t + a2 * Math.Pow(t,2)
				+ a3 * Math.Pow(t,3) + a4 * Math.Pow(t,4) + a5 * Math.Pow(t,5))
				/ (1 + b1 * t + b2 * Math.Pow(t,2) + b3 * Math.Pow(t,3)
				+ b4 * Math.Pow(t,4) + b5 * Math.Pow(t,5));
		}

		/// <summary>
		/// Rational fit in powers of √t, valid for 0.1 to 5 s. At t = 1 the result is 311.66 /
		/// 1.684, about 185.
		/// </summary>
		private static double EG0TransmissionDistributionBackyard(double t)
		{
			// The lower bound also keeps t non-negative, which the half-integer powers below
			// depend on.
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// The a coefficients multiply √t raised to the powers 0 to 4, and the b coefficients
			// multiply √t raised to the powers 1 to 4.
			double a0 = 97.645156;
			double a1 = -795.84933;
			double a2 = 2480.8153;
			double a3 = -3353.6563;
			double a4 = 1882.7004;
			double b1 = -8.6985271;
			double b2 = 27.772071;
			double b3 = -38.682025;
			double b4 = 20.292411;

			// Math.Pow(t, 0.5) is √t and Math.Pow(t, 1.5) is t·√t, so both sides are fourth-degree
			// polynomials in √t. For negative t these terms would be NaN, but the range check
			// rejects such times first.
			return (a0 + a1 * Math.Pow(t,0.5) + a2 * t
		        + a3 * Math.Pow(t,1.5) + a4 * Math.Pow(t,2))
		        / (1 + b1 * Math.Pow(t,0.5) + b2 * t + b3 * Math.Pow(t,1.5) + b4 * Math.Pow(t,2));
		}

		/// <summary>
		/// Rational fit in t with a fourth-degree numerator and a fifth-degree denominator, valid
		/// for 0.1 to 5 s.
		/// </summary>
		private static double EG0TransmissionDistributionMEN(double t)
		{
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// At t = 1 the numerator sums to about 38019.1 and the denominator to about 336.75, so
			// the curve gives roughly 112.9.
			double a0 = -649.67186;
			double a1 = 16189.957;
			double a2 = -20833.832;
			double a3 = -7164.2576;
			double a4 = 50476.952;
			double b1 = -16.765657;
			double b2 = 255.8065;
			double b3 = -743.73193;
			double b4 = 852.87544;
			double b5 = -12.438076;

			// The numerator stops at t^4, while the denominator carries an extra b5·t^5 term.
			return (a0 + a1 * t + a2 * Math.Pow(t,2)
				+ a3 * Math.Pow(t,3) + a4 * Math.Pow(t,4))
				/ (1 + b1 * t + b2 * Math.Pow(t,2) + b3 * Math.Pow(t,3)
				+ b4 * Math.Pow(t,4) + b5 * Math.Pow(t,5));
		}

		/// <summary>
		/// Rational fit in powers of √t. The denominator runs one half-power higher than the
		/// numerator.
		/// </summary>
		private static double EG0Aquatic5(double t)
		{
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// At t = 1 every power of √t is 1. The numerator sums to about 55.42 and the
			// denominator to about 0.9316, giving roughly 59.5.
			double a0 = 698.77353;
			double a1 = -2119.495;
			double a2 = 2500.9396;
			double a3 = -1252.7575;
			double a4 = 227.96264;
			double b1 = 0.067719264;
			double b2 = -7.9995184;
			double b3 = 15.571508;
			double b4 = -9.7021929;
			double b5 = 1.9941212;

			// The final b5·t^2.5 term is the extra half-power in the denominator. Like the other
			// √t terms, it relies on the range check for non-negative t.
			return (a0 + a1 * Math.Pow(t,0.5) + a2 * t
		        + a3 * Math.Pow(t,1.5) + a4 * Math.Pow(t,2))
		        / (1 + b1 * Math.Pow(t,0.5) + b2 * t + b3 * Math.Pow(t,1.5) + b4 * Math.Pow(t,2)
				+ b5 * Math.Pow(t,2.5));
		}

		/// <summary>
		/// Rational fit in t with fifth-degree numerator and denominator, valid for 0.1 to 5 s.
		/// </summary>
		private static double EG0Aquatic12(double t)
		{
			if ((t < 0.1 - AllowableTouchVoltage.Tolerance) || (t > 5.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			
			// At t = 1 the numerator sums to about 1486.45 and the denominator to about 28.49,
			// giving roughly 52.2.
			double a0 = 495.31069;
			double a1 = -924.04026;
			double a2 = 799.79951;
			double a3 = 1923.7987;
			double a4 = -910.51476;
			double a5 = 102.10042;
			double b1 = 5.7831848;
			double b2 = -34.926711;
			double b3 = 85.548089;
			double b4 = -32.281391;
			double b5 = 3.3629346;

			// Both numerator and denominator run from t^0 to t^5, with the same layout as
			// EG0DistributionUrban but different coefficients.
			return (a0 + a1 * t + a2 * Math.Pow(t,2)
				+ a3 * Math.Pow(t,3) + a4 * Math.Pow(t,4) + a5 * Math.Pow(t,5))
				/ (1 + b1 * t + b2 * Math.Pow(t,2) + b3 * Math.Pow(t,3)
				+ b4 * Math.Pow(t,4) + b5 * Math.Pow(t,5));
		}

		// CB_1
		private static double CB1_A1(double time)
		{
			// Step table valid for 0.01 to 10 s. Each threshold's upper bound is inclusive,
			// widened by Tolerance, so 0.2 returns 600 and 0.25 returns 400. Any time after 1.9 s
			// falls into the final flat value.
			if ((time < 0.01 - AllowableTouchVoltage.Tolerance) || (time > 10.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			// Each test checks only an upper bound, so the first true comparison wins. The
			// thresholds must therefore stay in ascending order, or a larger bound would capture
			// smaller times. Every time from 0.01 up to 0.2 shares the first value.
			if (time <= 0.2 + AllowableTouchVoltage.Tolerance) return 600;
			else if (time <= 0.3 + AllowableTouchVoltage.Tolerance) return 400;
			else if (time <= 0.4 + AllowableTouchVoltage.Tolerance) return 300;
			else if (time <= 0.5 + AllowableTouchVoltage.Tolerance) return 240;
			else if (time <= 0.6 + AllowableTouchVoltage.Tolerance) return 200;
			else if (time <= 0.7 + AllowableTouchVoltage.Tolerance) return 170;
			else if (time <= 0.8 + AllowableTouchVoltage.Tolerance) return 150;
			else if (time <= 0.9 + AllowableTouchVoltage.Tolerance) return 135;
			else if (time <= 1.0 + AllowableTouchVoltage.Tolerance) return 120;
			else if (time <= 1.1 + AllowableTouchVoltage.Tolerance) return 110;
			else if (time <= 1.2 + AllowableTouchVoltage.Tolerance) return 100;
			else if (time <= 1.3 + AllowableTouchVoltage.Tolerance) return 90;
			else if (time <= 1.4 + AllowableTouchVoltage.Tolerance) return 85;
			else if (time <= 1.5 + AllowableTouchVoltage.Tolerance) return 80;
			else if (time <= 1.6 + AllowableTouchVoltage.Tolerance) return 75;
			else if (time <= 1.7 + AllowableTouchVoltage.Tolerance) return 70;
			else if (time <= 1.8 + AllowableTouchVoltage.Tolerance) return 65;
			else if (time <= 1.9 + AllowableTouchVoltage.Tolerance) return 62;
			else return 60;
		}
		/// <summary>
		/// Same time steps and range as CB1_A1, with its own voltage column.
		/// </summary>
		private static double CB1_A2(double time)
		{
			// The range is 0.01 to 10 s, so a time such as 12 throws here even though the table
			// itself ends at 1.9 s.
			if ((time < 0.01 - AllowableTouchVoltage.Tolerance) || (time > 10.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			// At 0.45 s the 0.4 test fails and the 0.5 test passes, giving 400. Times past 1.9 s
			// up to 10 s return 100.
			if (time <= 0.2 + AllowableTouchVoltage.Tolerance) return 1000;
			else if (time <= 0.3 + AllowableTouchVoltage.Tolerance) return 650;
			else if (time <= 0.4 + AllowableTouchVoltage.Tolerance) return 500;
			else if (time <= 0.5 + AllowableTouchVoltage.Tolerance) return 400;
			else if (time <= 0.6 + AllowableTouchVoltage.Tolerance) return 330;
			else if (time <= 0.7 + AllowableTouchVoltage.Tolerance) return 290;
			else if (time <= 0.8 + AllowableTouchVoltage.Tolerance) return 250;
			else if (time <= 0.9 + AllowableTouchVoltage.Tolerance) return 220;
			else if (time <= 1.0 + AllowableTouchVoltage.Tolerance) return 200;
			else if (time <= 1.1 + AllowableTouchVoltage.Tolerance) return 180;
			else if (time <= 1.2 + AllowableTouchVoltage.Tolerance) return 165;
			else if (time <= 1.3 + AllowableTouchVoltage.Tolerance) return 150;
			else if (time <= 1.4 + AllowableTouchVoltage.Tolerance) return 140;
			else if (time <= 1.5 + AllowableTouchVoltage.Tolerance) return 130;
			else if (time <= 1.6 + AllowableTouchVoltage.Tolerance) return 125;
			else if (time <= 1.7 + AllowableTouchVoltage.Tolerance) return 120;
			else if (time <= 1.8 + AllowableTouchVoltage.Tolerance) return 110;
			else if (time <= 1.9 + AllowableTouchVoltage.Tolerance) return 105;
			else return 100;
		}
		/// <summary>
		/// Same time steps and range as CB1_A1, with its own voltage column.
		/// </summary>
		private static double CB1_B1(double time)
		{
			if ((time < 0.01 - AllowableTouchVoltage.Tolerance) || (time > 10.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			// At 1.0 s this returns 800. At 1.05 s the 1.0 test fails and the 1.1 test passes,
			// giving 750. Times past 1.9 s return 100.
			if (time <= 0.2 + AllowableTouchVoltage.Tolerance) return 4000;
			else if (time <= 0.3 + AllowableTouchVoltage.Tolerance) return 2700;
			else if (time <= 0.4 + AllowableTouchVoltage.Tolerance) return 2000;
			else if (time <= 0.5 + AllowableTouchVoltage.Tolerance) return 1600;
			else if (time <= 0.6 + AllowableTouchVoltage.Tolerance) return 1350;
			else if (time <= 0.7 + AllowableTouchVoltage.Tolerance) return 1150;
			else if (time <= 0.8 + AllowableTouchVoltage.Tolerance) return 1000;
			else if (time <= 0.9 + AllowableTouchVoltage.Tolerance) return 900;
			else if (time <= 1.0 + AllowableTouchVoltage.Tolerance) return 800;
			else if (time <= 1.1 + AllowableTouchVoltage.Tolerance) return 750;
			else if (time <= 1.2 + AllowableTouchVoltage.Tolerance) return 650;
			else if (time <= 1.3 + AllowableTouchVoltage.Tolerance) return 600;
			else if (time <= 1.4 + AllowableTouchVoltage.Tolerance) return 560;
			else if (time <= 1.5 + AllowableTouchVoltage.Tolerance) return 520;
			else if (time <= 1.6 + AllowableTouchVoltage.Tolerance) return 500;
			else if (time <= 1.7 + AllowableTouchVoltage.Tolerance) return 460;
			else if (time <= 1.8 + AllowableTouchVoltage.Tolerance) return 440;
			else if (time <= 1.9 + AllowableTouchVoltage.Tolerance) return 420;
			else return 100;
		}
		/// <summary>
		/// Same time steps and range as CB1_A1. Values from 0.6 s onward repeat CB1_B1's.
		/// </summary>
		private static double CB1_B2(double time)
		{
			if ((time < 0.01 - AllowableTouchVoltage.Tolerance) || (time > 10.0 + AllowableTouchVoltage.Tolerance)) throw new Exception("Protection criteria not defined for supplied time");
			// Below 0.6 s this column differs from CB1_B1: 0.2 s gives 8000 here against 4000
			// there. At 0.55 s both tables give 1350.
			if (time <= 0.2 + AllowableTouchVoltage.Tolerance) return 8000;
			else if (time <= 0.3 + AllowableTouchVoltage.Tolerance) return 4200;
			else if (time <= 0.4 + AllowableTouchVoltage.Tolerance) return 2600;
			else if (time <= 0.5 + AllowableTouchVoltage.Tolerance) return 1800;
			else if (time <= 0.6 + AllowableTouchVoltage.Tolerance) return 1350;
			else if (time <= 0.7 + AllowableTouchVoltage.Tolerance) return 1150;
			else if (time <= 0.8 + AllowableTouchVoltage.Tolerance) return 1000;
			else if (time <= 0.9 + AllowableTouchVoltage.Tolerance) return 900;
			else if (time <= 1.0 + AllowableTouchVoltage.Tolerance) return 800;
			else if (time <= 1.1 + AllowableTouchVoltage.Tolerance) return 750;
			else if (time <= 1.2 + AllowableTouchVoltage.Tolerance) return 650;
			else if (time <= 1.3 + AllowableTouchVoltage.Tolerance) return 600;
			else if (time <= 1.4 + AllowableTouchVoltage.Tolerance) return 560;
			else if (time <= 1.5 + AllowableTouchVoltage.Tolerance) return 520;
			else if (time <= 1.6 + AllowableTouchVoltage.Tolerance) return 500;
			else if (time <= 1.7 + AllowableTouchVoltage.Tolerance) return 460;
			else if (time <= 1.8 + AllowableTouchVoltage.Tolerance) return 440;
			else if (time <= 1.9 + AllowableTouchVoltage.Tolerance) return 420;
			else return 100;
		}

		/// <summary>
		/// Much tighter than Point3.Tolerance. It only absorbs rounding at the time-range and step
		/// boundaries.
		/// </summary>
		protected static readonly double Tolerance = 0.0000000001D;

		/// <summary>
		/// Dispatches to the curve's function. Times outside a curve's range throw from that
		/// function, and an unrecognised curve throws here.
		/// </summary>
		public static double AllowableVoltage(AllowableTouchVoltageCurve curve, double time)
		{
			// The comparisons run in sequence and return on the first match. The time is handed on
			// unchanged, so every range check happens inside the selected function.
			if (curve == AllowableTouchVoltageCurve.CB1_A1) return AllowableTouchVoltage.CB1_A1(time);
			if (curve == AllowableTouchVoltageCurve.CB1_A2) return AllowableTouchVoltage.CB1_A2(time);
			if (curve == AllowableTouchVoltageCurve.CB1_B1) return AllowableTouchVoltage.CB1_B1(time);
			if (curve == AllowableTouchVoltageCurve.CB1_B2) return AllowableTouchVoltage.CB1_B2(time);
			// This branch calls EG0TranmissionUrban, the name as it is declared above.
			if (curve == AllowableTouchVoltageCurve.EG0TransmissionUrban) return AllowableTouchVoltage.EG0TranmissionUrban(time);
			if (curve == AllowableTouchVoltageCurve.EG0DistributionUrban) return AllowableTouchVoltage.EG0DistributionUrban(time);
			if (curve == AllowableTouchVoltageCurve.EG0TransmissionDistributionBackyard) return AllowableTouchVoltage.EG0TransmissionDistributionBackyard(time);
			if (curve == AllowableTouchVoltageCurve.EG0TransmissionDistributionMEN) return AllowableTouchVoltage.EG0TransmissionDistributionMEN(time);
			if (curve == AllowableTouchVoltageCurve.EG0Aquatic5) return AllowableTouchVoltage.EG0Aquatic5(time);
			if (curve == AllowableTouchVoltageCurve.EG0Aquatic12) return AllowableTouchVoltage.EG0Aquatic12(time);
			// Execution reaches this point only when curve matches none of the ten comparisons
			// above. The time argument is never examined in that case.
			throw new Exception("Unsupported Safety Criteria Curve");
		}
	}
}
