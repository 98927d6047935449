/*
 * Implements the van Genuchten water content curve and several conductivity forms built on its
 * effective saturation: closed forms with m = 1 - 1/n and m = 1 - 2/n, incomplete-Beta forms for a
 * free m, and a non-Darcy correction in VanGenuchtenVelocity. Each conductivity form returns the
 * saturated conductivity at non-negative pressure. Each calls VanGenuchtenSaturation with zero
 * compressibility, so effective saturation is 1 at non-negative pressure.
 */
using System;
using MathNet.Numerics;

internal static class VanGenuchtenFunctions
{
    public static Double VanGenuchtenSaturation(Double waterPressure, Double soilStructureCompressibility, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterM, Double parameterN)
    {
        if (waterPressure >= 0.0)
            return saturatedVolWaterContent + soilStructureCompressibility * waterPressure;

        // Math.Pow yields NaN for a negative base with a non-integer exponent, so a finite result
        // needs alpha × pressure ≥ 0 or an integer n. Example: saturated 0.4, residual 0.1, alpha
        // -0.1, n 2, m 0.5 and pressure -10 give 0.3 / √2 + 0.1 ≈ 0.312.
        return (saturatedVolWaterContent - residualVolWaterContent) * (1.0 / Math.Pow(1.0 + Math.Pow(parameterAlpha * waterPressure, parameterN), parameterM)) + residualVolWaterContent;
    }

    public static Double VanGenuchtenBetaIntegral(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterM, Double parameterN, Double saturatedHydraulicConductivity, Double parameterL)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        var betaArgument = 1.0 / (1.0 + Math.Pow(parameterAlpha * waterPressure, parameterN));
        // betaB is positive only for n > 1.
        var betaA = parameterM + 1.0 / parameterN;
        var betaB = 1.0 - 1.0 / parameterN;

        var effectiveSaturation = (VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent);
        // Dividing BetaIncomplete by the complete Beta gives the regularized incomplete Beta,
        // which lies in [0, 1] for an argument in [0, 1]. That ratio is then squared.
        return saturatedHydraulicConductivity * Math.Pow(effectiveSaturation, parameterL)
               * Math.Pow(SpecialFunctions.BetaIncomplete(betaA, betaB, betaArgument) / SpecialFunctions.Beta(betaA, betaB), 2.0);
    }

    public static Double VanGenuchtenConductivity(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterN, Double saturatedHydraulicConductivity, Double parameterL)
    {
        var parameterM = 1.0 - 1.0 / parameterN;

        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        // Example: effective saturation 0.707, m 0.5 and l 0.5 give 0.707^0.5 ≈ 0.841 times (1 -
        // √0.5)² ≈ 0.0858. The result is about 0.072 of the saturated conductivity.
        return saturatedHydraulicConductivity
               * Math.Pow((VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent), parameterL)
               * Math.Pow(1.0 - Math.Pow(1.0 - Math.Pow((VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent), 1.0 / parameterM), parameterM), 2.0);
    }

    public static Double VanGenuchtenVelocity(String form, Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterN, Double saturatedHydraulicConductivity, Double parameterL, Double gradientX, Double gradientY, Double formDragConstant, Double temperature)
    {
        var gradPressure = Math.Sqrt(Math.Pow(gradientX, 2.0) + Math.Pow(gradientY, 2.0));
        var hydraulicConductivity = VanGenuchtenConductivity(waterPressure, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterN, saturatedHydraulicConductivity, parameterL);

        // For a near-zero gradient the drag correction is skipped and the Darcy conductivity is
        // returned unchanged.
        if (gradPressure <= 1e-08)
            return hydraulicConductivity;

        var dragCoefficient = formDragConstant * Math.Sqrt(WaterProperties.WaterDensity(form, temperature) / (PhysicalConstants.GravityAcceleration(form) * WaterProperties.WaterViscosity(form, temperature)));

        // The result x is the positive root of c·G·√K·x² + x - K = 0, where c is the drag
        // coefficient, G the gradient magnitude and K the Darcy conductivity. It approaches K as
        // c·G goes to zero.
        return (-1.0 + Math.Sqrt(1.0 + 4.0 * Math.Pow(hydraulicConductivity, 1.5) * dragCoefficient * gradPressure))
               / (2.0 * Math.Sqrt(hydraulicConductivity) * dragCoefficient * gradPressure);
    }

    public static Double VanGenuchtenBurdineIntegral(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterM, Double parameterN, Double saturatedHydraulicConductivity, Double parameterL)
    {
        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        var betaArgument = 1.0 / (1.0 + Math.Pow(parameterAlpha * waterPressure, parameterN));
        var betaA = parameterM + 2.0 / parameterN;
        // betaB is positive only for n > 2. Unlike VanGenuchtenBetaIntegral, the Beta ratio below
        // is not squared.
        var betaB = 1.0 - 2.0 / parameterN;

        var effectiveSaturation = (VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent);
        return saturatedHydraulicConductivity * Math.Pow(effectiveSaturation, parameterL)
               * SpecialFunctions.BetaIncomplete(betaA, betaB, betaArgument) / SpecialFunctions.Beta(betaA, betaB);
    }

    public static Double VanGenuchtenConductivityAlt(Double waterPressure, Double saturatedVolWaterContent, Double residualVolWaterContent, Double parameterAlpha, Double parameterN, Double saturatedHydraulicConductivity, Double parameterL)
    {
        // n = 4 gives m = 0.5. n = 2 gives m = 0, which makes the 1/m exponent infinite.
        var parameterM = 1.0 - 2.0 / parameterN;

        if (waterPressure >= 0.0)
            return saturatedHydraulicConductivity;

        // Same structure as VanGenuchtenConductivity, except that the bracket is not squared.
        return saturatedHydraulicConductivity
               * Math.Pow((VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent), parameterL)
               * (1.0 - Math.Pow(1.0 - Math.Pow((VanGenuchtenSaturation(waterPressure, 0.0, saturatedVolWaterContent, residualVolWaterContent, parameterAlpha, parameterM, parameterN) - residualVolWaterContent) / (saturatedVolWaterContent - residualVolWaterContent), 1.0 / parameterM), parameterM));
    }
}
