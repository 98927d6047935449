/*
 * Provides a rational-function water content curve and a conductivity curve that share the same
 * A/(A + |h|^B) shape.
 */
using System;

internal static class RationalFunctions
{
    public static Double RationalSaturation(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterA, Double parameterB)
    {
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        // Example: A = 100, B = 2 and pressure -10 give 100 / (100 + 100) = 0.5, halfway between
        // residual and saturated content.
        return (saturatedVolWaterContent - residualVolWaterContent) * (parameterA / (parameterA + Math.Pow(Math.Abs(waterPressure), parameterB))) + residualVolWaterContent;
    }

    public static Double RationalConductivity(Double waterPressure, Double saturatedHydraulicConductivity, Double parameterA, Double parameterB)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        // Applies the same fraction directly to the saturated conductivity.
        return saturatedHydraulicConductivity * (parameterA / (parameterA + Math.Pow(Math.Abs(waterPressure), parameterB)));
    }
}
