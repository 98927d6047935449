/*
 * Computes a salt solution's density by root-solving for the salt mole fraction, whose defining
 * equation needs water density at an equivalent temperature that itself depends on that fraction.
 */
using MathNet.Numerics.RootFinding;
using System;

internal static class MixtureProperties
{
	public static double MixtureDensity(string unit, double T, double saltConcentration)
	{
		double factor = 1.0;
		double saltMoleFraction;

		if (unit == "English")
		{
			factor = 1.94032033;
			T = 5.0 / 9.0 * (T - 32.0);
			// Concentration is divided by the same factor so that it matches the density units
			// used internally.
			saltConcentration /= 1.94032033;
		}

		// Brent search over 0 to 1 with tolerance 1e-8 and at most 100 iterations; the two bounds
		// must bracket a sign change of the function.
		saltMoleFraction = Brent.FindRoot(
			(moleFraction) => 0.3082482282795328 * (saltConcentration / WaterProperties.WaterDensity("Kelvin", EquivalentWaterTemperature(T, moleFraction))) - moleFraction,
			0.0,
			1.0,
			1.0E-8,
			100
		);

		return factor * ((saltMoleFraction * 58.442769 + (1 - saltMoleFraction) * 18.01488) / 18.01488) * WaterProperties.WaterDensity("Kelvin", EquivalentWaterTemperature(T, saltMoleFraction));
	}

	public static double EquivalentWaterTemperature(double T, double saltMoleFraction)
	{
		return 331.5019040534174 - 100.01431255683912 * (1 - saltMoleFraction) - 231.48759149657826 * Math.Pow(1 - saltMoleFraction, 2) + (1.493895977803287 - 2.614442259969 * Math.Sqrt(saltMoleFraction + 0.03568723239509847) + 1.1321611957747648 * saltMoleFraction) * T;
	}
}
