/*
 * Computes a piecewise power-law water content curve and two conductivity curves built on it. Both
 * conductivity methods call PiecewisePowerCurve with zero compressibility, so effective saturation
 * is exactly 1 at non-negative pressure, and the two differ only in their exponent.
 */
using System;

internal static class BrooksCoreyCurves
{
    public static Double PiecewisePowerCurve(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double airEntryPressure, Double poreSizeIndex)
    {
        // Non-negative pressure raises the content linearly above saturation by the
        // compressibility. From airEntryPressure up to zero the content stays saturated, so
        // airEntryPressure is expected to be negative.
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        if (waterPressure >= airEntryPressure)
            return saturatedVolWaterContent;

        // Example: saturated 0.4, residual 0.1, airEntryPressure -10, pressure -20 and index 0.5
        // give 0.3 × 0.5^0.5 + 0.1 ≈ 0.312.
        return (saturatedVolWaterContent - residualVolWaterContent) * Math.Pow(airEntryPressure / waterPressure, poreSizeIndex) + residualVolWaterContent;
    }

    public static Double MualemConductivity(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double airEntryPressure, Double poreSizeIndex, Double saturatedHydraulicConductivity, Double parameterL)
    {
        var effectiveSaturation = (PiecewisePowerCurve(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, airEntryPressure, poreSizeIndex) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent);
        return saturatedHydraulicConductivity * Math.Pow(effectiveSaturation, parameterL + 2.0 + 2.0 / poreSizeIndex);
    }

    public static Double BurdineConductivity(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double airEntryPressure, Double poreSizeIndex, Double saturatedHydraulicConductivity, Double parameterL)
    {
        var effectiveSaturation = (PiecewisePowerCurve(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, airEntryPressure, poreSizeIndex) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent);
        return saturatedHydraulicConductivity * Math.Pow(effectiveSaturation, parameterL + 1.0 + 2.0 / poreSizeIndex);
    }
}
