/*
 * Builds two add-ins by setting their public fields directly and checks what Calculate returns.
 * Water content follows the Van Genuchten curve below zero pressure and rises linearly with
 * compressibility above it. Non-Darcy conductivity with a gradient set comes out below the Darcy
 * value, which it also leaves in eCustomParam1. Without a gradient it returns that Darcy value.
 * Each conductivity test writes the static Document setting before building its add-in, and the
 * setting stays for later tests.
 */
using Gsi;
using System;
using Xunit;

public class AddInTests
{
    [Fact]
    public void WaterContentFollowsVanGenuchtenBelowZeroAndCompressibilityAbove()
    {
        var function = new VanGenuchtenConstrainedVolumetricWaterContentFunction
        {
            soilStructureCompressibility = 1e-4,
            saturatedVolWaterContent = 0.45,
            residualVolWaterContent = 0.05,
            parameterAlpha = -0.1,
            parameterN = 2.0
        };

        // alpha times pressure is -0.1 × -10 = 1. With n 2 the effective saturation is (1 +
        // 1²)^-0.5 = 1/√2, so θ = 0.05 + 0.40/√2. At +20 the value is 0.45 + 1e-4 × 20.
        Assert.Equal(0.05 + 0.40 / Math.Sqrt(2.0), function.Calculate(-10.0), 12);
        Assert.Equal(0.45 + 1e-4 * 20.0, function.Calculate(20.0), 12);
    }

    static VanGenuchtenConstrainedHydraulicConductivityFunctionNonDarcy NonDarcy()
    {
        Document.Set("HydraulicConductivityFunctionNonDarcyAlgorithm", "English");
        return new VanGenuchtenConstrainedHydraulicConductivityFunctionNonDarcy
        {
            saturatedVolWaterContent = 0.45,
            residualVolWaterContent = 0.05,
            parameterAlpha = -0.005,
            parameterN = 2.0,
            saturatedHydraulicConductivity = 1e-3,
            parameterL = 0.5,
            formDragConstant = 0.55,
            temperature = 68.0
        };
    }

    // at -100: alpha * pressure = 0.5, Se = 1.25^-0.5, K = Ks Se^0.5 (1 - (1 - Se^2)^0.5)^2
    static readonly Double Darcy = 1e-3 * Math.Pow(0.8, 0.25) * Math.Pow(1.0 - Math.Sqrt(0.2), 2.0);

    [Fact]
    public void NonDarcyConductivityIsBelowTheDarcyConductivityItHandsBack()
    {
        var function = NonDarcy();
        // The gradient components 0.6 and 0.8 form a vector of length 1.
        function.SetParam(DataParamType.eWaterGradientX, 0.6);
        function.SetParam(DataParamType.eWaterGradientY, 0.8);

        var result = function.Calculate(-100.0);

        // Calculate leaves the Darcy conductivity under eCustomParam1, which must match the closed
        // form to 15 places, while the returned value must be strictly smaller.
        Assert.Equal(Darcy, function.GetParam(DataParamType.eCustomParam1), 15);
        Assert.True(result < Darcy);
    }

    [Fact]
    public void NonDarcyConductivityWithoutGradientIsDarcy()
    {
        var function = NonDarcy();

        Assert.Equal(Darcy, function.Calculate(-100.0), 15);
    }
}
