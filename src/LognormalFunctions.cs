/*
 * Evaluates a composite lognormal water content model and a conductivity that
 * IntegrateConductivity obtains numerically. ConductivityDerivative is the derivative of the
 * non-saturated content with respect to pressure, formed by the product rule from LognormalPdf and
 * LogDerivativeTerm. It is integrated in log-pressure space with Simpson's rule.
 */
using System;
using MathNet.Numerics;
using MathNet.Numerics.Integration;

internal static class LognormalFunctions
{
    public static Double LognormalSaturation(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit)
    {
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        return LognormalCumulativeCdf(waterPressure, saturatedVolWaterContent, medianPressure, sigma)
               + (1.0 - LognormalCumulativeCdf(waterPressure, saturatedVolWaterContent, medianPressure, sigma) / saturatedVolWaterContent)
               * LogLinearCurve(waterPressure, residualVolWaterContent, pressureLimit);
    }

    /// <summary>
    /// Has no saturation threshold, so it is evaluated for any negative pressure.
    /// </summary>
    public static Double LognormalCumulativeCdf(Double waterPressure, Double saturatedVolWaterContent, Double medianPressure, Double sigma)
    {
        return saturatedVolWaterContent * (0.5 * SpecialFunctions.Erfc(Math.Log(waterPressure / medianPressure) / (Math.Sqrt(2.0) * sigma)));
    }

    public static Double LogLinearCurve(Double waterPressure, Double residualVolWaterContent, Double pressureLimit)
    {
        return residualVolWaterContent * (1.0 - Math.Log(Math.Abs(waterPressure)) / Math.Log(Math.Abs(pressureLimit)));
    }

    public static Double ConductivityDerivative(Double logPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit)
    {
        // Maps the integration variable back to a negative pressure, h = -e^x.
        var waterPressure = -Math.Exp(logPressure);
        return (1.0 - LogLinearCurve(waterPressure, residualVolWaterContent, pressureLimit) / saturatedVolWaterContent) * LognormalPdf(waterPressure, saturatedVolWaterContent, medianPressure, sigma)
               + (1.0 - LognormalCumulativeCdf(waterPressure, saturatedVolWaterContent, medianPressure, sigma) / saturatedVolWaterContent) * LogDerivativeTerm(waterPressure, residualVolWaterContent, pressureLimit);
    }

    public static Double LognormalPdf(Double waterPressure, Double saturatedVolWaterContent, Double medianPressure, Double sigma)
    {
        // With a negative pressure the leading minus sign makes this positive. It is the
        // derivative of LognormalCumulativeCdf with respect to pressure.
        return -saturatedVolWaterContent / (Math.Sqrt(2.0 * Math.PI) * sigma * waterPressure)
               * Math.Exp(-Math.Pow(Math.Log(waterPressure / medianPressure), 2.0) / (2.0 * Math.Pow(sigma, 2.0)));
    }

    public static Double LogDerivativeTerm(Double waterPressure, Double residualVolWaterContent, Double pressureLimit)
    {
        // Derivative of LogLinearCurve with respect to pressure.
        return -residualVolWaterContent / (waterPressure * Math.Log(Math.Abs(pressureLimit)));
    }

    public static Double IntegrateConductivity(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double medianPressure, Double sigma, Double pressureLimit, Double saturatedHydraulicConductivity, Double parameterL)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        var lowerBound = Math.Log(Math.Abs(waterPressure));
        var upperBound = Math.Log(Math.Abs(pressureLimit));
        // The reference integral starts at |h| = 0.001 (ln ≈ -6.908), so the ratio of integrals is
        // exactly 1 at a pressure of -0.001. Both integrals end at ln|pressureLimit|.
        var fullLowerBound = Math.Log(Math.Abs(-0.001));

        Func<double, double> integrand = x => ConductivityDerivative(x, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit);

        // Each integral uses 100 Simpson intervals. The ratio is squared and multiplied by the
        // relative content, computed with zero compressibility, raised to l.
        return saturatedHydraulicConductivity
               * Math.Pow(LognormalSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, medianPressure, sigma, pressureLimit) / saturatedVolWaterContent, parameterL)
               * Math.Pow(SimpsonRule.IntegrateComposite(integrand, lowerBound, upperBound, 100) / SimpsonRule.IntegrateComposite(integrand, fullLowerBound, upperBound, 100), 2.0);
    }
}
