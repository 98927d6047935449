/*
 * Pure-water correlations in temperature; with unit "English" each one converts Fahrenheit input
 * to Celsius first, and density and viscosity also scale their results by a fixed factor.
 */
using MathNet.Numerics;
using System;

internal static class WaterProperties
{
	public static double WaterDensity(string unit, double T)
	{
		double val = 1.0;

		if (unit == "English")
		{
			val = 1.94032033;
			T = 5.0 / 9.0 * (T - 32.0);
		}

		return val * 0.99997495 * (1 - (Math.Pow((T - 3.983035), 2) * (T + 301.797) / (522528.9 * (T + 69.34881))));
	}

	public static double WaterViscosity(string unit, double T)
	{
		double val = 1.0;

		if (unit == "English")
		{
			val = 20.88543427;
			T = 5.0 / 9.0 * (T - 32.0);
		}

		// Adds 273.15 to T, so the power-of-ten term works on absolute temperature.
		return val * 2.414E-08 * Math.Pow(10.0, 247.8 / (T + 273.15 - 140.0));
	}

	public static double EnergyIntegral(string unit, double x, double T)
	{
		if (unit == "English")
		{
			T = 5.0 / 9.0 * (T - 32.0);
		}

		// With a = 1.621E-07/(T+273.15), this combines a polynomial in x times exp(-a/x) with the
		// first-order exponential integral of a/x; x must be nonzero.
		return (4.0 * Math.Pow(x, 3) - 5.0 * (1.621E-07 / (T + 273.15)) * Math.Pow(x, 2) - Math.Pow(1.621E-07 / (T + 273.15), 2) * x) * Math.Exp(-1.621E-07 / ((T + 273.15) * x))
			+ (6.0 * Math.Pow(1.621E-07 / (T + 273.15), 2) * x + Math.Pow(1.621E-07 / (T + 273.15), 3)) * SpecialFunctions.ExponentialIntegral(1.621E-07 / ((T + 273.15) * x), 1);
	}

	public static double WaterDielectricConstant(string unit, double T)
	{
		if (unit == "English")
		{
			T = 5.0 / 9.0 * (T - 32.0);
		}

		return 87.8966 - 0.400911 * T + 0.000876152 * Math.Pow(T, 2) - 1.04158E-6 * Math.Pow(T, 3);
	}
}
