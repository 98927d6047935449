using MathNet.Numerics.RootFinding;
using System;

internal static class MixtureProperties
{
	public static double MixtureDensity(string unit, double T, double P)
	{
		double val = 1.0;
		double Soln;

		if (unit == "English")
		{
			val = 1.94032033;
			T = 5.0 / 9.0 * (T - 32.0);
			P /= 1.94032033;
		}

		Soln = Brent.FindRoot(
			(sw) => 0.3082482282795328 * (P / WaterProperties.WaterDensity("Kelvin", BrineDensity(T, sw))) - sw,
			0.0,
			1.0,
			1.0E-8,
			100
		);

		return val * ((Soln * 58.442769 + (1 - Soln) * 18.01488) / 18.01488) * WaterProperties.WaterDensity("Kelvin", BrineDensity(T, Soln));
	}

	public static double BrineDensity(double T, double z)
	{
		return 331.5019040534174 - 100.01431255683912 * (1 - z) - 231.48759149657826 * Math.Pow(1 - z, 2) + (1.493895977803287 - 2.614442259969 * Math.Sqrt(z + 0.03568723239509847) + 1.1321611957747648 * z) * T;
	}
}
