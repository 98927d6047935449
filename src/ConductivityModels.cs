/*
 * Evaluates a composite water content and conductivity model that blends an erfc-shaped capillary
 * part with a second part, weighted by one minus the capillary fraction of saturation. For water
 * content the second part is LogRatioCurve. For conductivity it is MoistureIntegral, which uses
 * Brent's method to solve for the film thickness at which ViscosityTerm plus PermeabilityTerm
 * balance the pressure. Unit-dependent factors change only when the unit string equals "English",
 * and non-negative pressures bypass the blend.
 */
using System;
using MathNet.Numerics;
using MathNet.Numerics.RootFinding;

internal static class ConductivityModels
{
    public static Double CompositeSaturation(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit)
    {
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        // ErfcCumulative divided by the saturated content is a fraction between 0 and 1, and the
        // log-ratio part is scaled by what remains of that fraction.
        return ErfcCumulative(waterPressure, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit)
               + (1.0 - ErfcCumulative(waterPressure, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit) / saturatedVolWaterContent)
               * LogRatioCurve(waterPressure, residualVolWaterContent, pressureLimit);
    }

    public static Double ErfcCumulative(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit)
    {
        // Pressures at or above this threshold count as saturated. Example: saturated 0.4,
        // residual 0.1 and pressureLimit -1e6 give an exponent of 1 - 4 = -3 and a threshold of
        // -1e-18.
        var threshold = -Math.Pow(Math.Abs(pressureLimit), 1.0 - saturatedVolWaterContent / residualVolWaterContent);

        if (waterPressure >= threshold)
            return saturatedVolWaterContent;

        return saturatedVolWaterContent * (0.5 * SpecialFunctions.Erfc(Math.Log(waterPressure / medianPressure) / (Math.Sqrt(2.0) * sigma)));
    }

    public static Double LogRatioCurve(Double waterPressure, Double residualVolWaterContent, Double pressureLimit)
    {
        // Gives the full residual content at |h| = 1 and zero at |h| = |pressureLimit|. With
        // pressureLimit -1e6 and pressure -1000 the log ratio is 0.5, so a residual of 0.1 yields
        // 0.05.
        return residualVolWaterContent * (1.0 - Math.Log(Math.Abs(waterPressure)) / Math.Log(Math.Abs(pressureLimit)));
    }

    public static Double CompositeConductivity(String unitSystem, Double waterPressure, Double porosity, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit, Double saturatedHydraulicConductivity, Double parameterL, Double grainDiameter, Double temperature, Double valence, Double hamakerConstant)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        return ConductivityTerm(waterPressure, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit, saturatedHydraulicConductivity, parameterL)
               + (1.0 - ErfcCumulative(waterPressure, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit) / saturatedVolWaterContent)
               * MoistureIntegral(unitSystem, waterPressure, porosity, grainDiameter, temperature, valence, hamakerConstant);
    }

    public static Double ConductivityTerm(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit, Double saturatedHydraulicConductivity, Double parameterL)
    {
        var threshold = -Math.Pow(Math.Abs(pressureLimit), 1.0 - saturatedVolWaterContent / residualVolWaterContent);

        // Uses the same threshold as ErfcCumulative, so both switch to their saturated values at
        // the same pressure.
        if (waterPressure >= threshold)
            return saturatedHydraulicConductivity;

        return saturatedHydraulicConductivity
               * Math.Pow(ErfcCumulative(waterPressure, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit) / saturatedVolWaterContent, parameterL)
               * Math.Pow(0.5 * SpecialFunctions.Erfc(Math.Log(waterPressure / medianPressure) / (Math.Sqrt(2.0) * sigma) + sigma / Math.Sqrt(2.0)), 2.0);
    }

    public static Double MoistureIntegral(String unitSystem, Double waterPressure, Double porosity, Double grainDiameter, Double temperature, Double valence, Double hamakerConstant)
    {
        // The balance is zero where the two thickness-dependent terms cancel the negative water
        // pressure, and that root is taken as the film thickness.
        Func<double, double> pressureBalance = thickness =>
            ViscosityTerm(unitSystem, thickness, temperature, valence) + PermeabilityTerm(unitSystem, thickness, hamakerConstant) + waterPressure;

        // Brent searches thicknesses between 1e-10 and 1e-05 to an accuracy of 1e-12 within 100
        // iterations, so the balance must change sign between those bounds.
        var filmThickness = Brent.FindRoot(pressureBalance, 1e-10, 1e-05, 1e-12, 100);

        // Films thicker than 1e-08 use a closed form growing with thickness cubed. Thinner films
        // switch to the EnergyIntegral form, divided by 12 times viscosity times thickness.
        if (filmThickness > 1e-08)
            return 12.0 / (Math.PI * grainDiameter) * (1.0 - porosity) * filmThickness
                   * (WaterProperties.WaterDensity(unitSystem, temperature) * PhysicalConstants.GravityAcceleration(unitSystem)
                      / (3.0 * WaterProperties.WaterViscosity(unitSystem, temperature)) * Math.Pow(filmThickness, 2.0));

        return 12.0 / (Math.PI * grainDiameter) * (1.0 - porosity) * filmThickness
               * (WaterProperties.WaterDensity(unitSystem, temperature) * PhysicalConstants.GravityAcceleration(unitSystem) * WaterProperties.EnergyIntegral(unitSystem, filmThickness, temperature)
                  / (12.0 * WaterProperties.WaterViscosity(unitSystem, temperature) * filmThickness));
    }

    public static Double ViscosityTerm(String unitSystem, Double filmThickness, Double temperature, Double valence)
    {
        Double factor = 0.001;
        Double absoluteTemperature;

        if (unitSystem == "English")
        {
            factor = 1.0;
            // Converts Fahrenheit to Kelvin; for example, 68 gives 0.5556 × 36 + 273.15 ≈ 293.15.
            // The other branch adds 273.15 to a Celsius value.
            absoluteTemperature = 0.5555555555555556 * (temperature - 32.0) + 273.15;
        }
        else
        {
            absoluteTemperature = temperature + 273.15;
        }

        // The dielectric constant receives the raw input temperature, while the squared bracket
        // uses the absolute temperature. The whole term falls off as one over thickness squared.
        return factor * (WaterProperties.WaterDielectricConstant(unitSystem, temperature) * PhysicalConstants.VacuumPermittivity(unitSystem) / 2.0
                         * Math.Pow(Math.PI * PhysicalConstants.BoltzmannConstant(unitSystem) * absoluteTemperature / (PhysicalConstants.ElementaryCharge(unitSystem) * valence), 2.0)
                         * (1.0 / Math.Pow(filmThickness, 2.0)));
    }

    public static Double PermeabilityTerm(String unitSystem, Double filmThickness, Double hamakerConstant)
    {
        Double factor = 0.001;

        if (unitSystem == "English")
            factor = 1.0;

        // Negative for a positive constant, and falls off as one over thickness cubed.
        return factor * (-hamakerConstant / (6.0 * Math.PI * Math.Pow(filmThickness, 3.0)));
    }
}
