/*
 * Gives an erfc-based water content curve and a conductivity curve that reuses it with zero
 * compressibility, so effective saturation is 1 at non-negative pressure.
 */
using System;
using MathNet.Numerics;

internal static class ErfcFunctions
{
    public static Double ErfcWaterContent(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma)
    {
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        // 0.5·erfc(...) equals 0.5 when pressure equals medianPressure, so the content is halfway
        // between residual and saturated there. It falls toward 0 as |pressure| grows past
        // |medianPressure|.
        return (saturatedVolWaterContent - residualVolWaterContent) * (0.5 * SpecialFunctions.Erfc(Math.Log(waterPressure / medianPressure) / (Math.Sqrt(2.0) * sigma))) + residualVolWaterContent;
    }

    public static Double ErfcConductivity(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double saturatedHydraulicConductivity, Double parameterL)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        var effectiveSaturation = (ErfcWaterContent(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent);
        // Effective saturation to the power l, times the squared erfc whose argument is shifted by
        // sigma/√2.
        return saturatedHydraulicConductivity * Math.Pow(effectiveSaturation, parameterL)
               * Math.Pow(0.5 * SpecialFunctions.Erfc(Math.Log(waterPressure / medianPressure) / (Math.Sqrt(2.0) * sigma) + sigma / Math.Sqrt(2.0)), 2.0);
    }
}
