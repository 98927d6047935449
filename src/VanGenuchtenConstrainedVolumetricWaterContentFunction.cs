/*
 * Exposes the van Genuchten water content curve to the host, with m constrained to 1 - 1/n.
 */
using Gsi;
using System;

[Label("van Genuchten (Constrained) - Volumetric Water Content Function")]
public class VanGenuchtenConstrainedVolumetricWaterContentFunction : ShallowContext
{
    [Label("Soil Structure Compressibility")]
    public Double soilStructureCompressibility;

    [Label("Saturated Volumetric Water Content")]
    public Double saturatedVolWaterContent;

    [Label("Residual Volumetric Water Content")]
    public Double residualVolWaterContent;

    [Label("Parameter alpha")]
    public Double parameterAlpha;

    [Label("Parameter n")]
    public Double parameterN;

    public Double Calculate(Double waterPressure)
    {
        // Example: n = 2 gives m = 0.5. n = 1 gives m = 0, which keeps the content at the
        // saturated value for all negative pressures.
        double m = 1.0 - 1.0 / parameterN;
        return VanGenuchtenFunctions.VanGenuchtenSaturation(waterPressure, soilStructureCompressibility, saturatedVolWaterContent,
                                   residualVolWaterContent, parameterAlpha, m, parameterN);
    }
}
