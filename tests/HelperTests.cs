/*
 * Checks the static hydraulic helpers against closed forms and hand-worked numbers. These cover
 * Van Genuchten, Brooks-Corey, erfc, rational, lognormal and composite curves, Forchheimer
 * velocity, and water and mixture properties. Negative pressure is suction. A positive pressure
 * takes the saturated branch, which adds compressibility times pressure: 0.45 + 1e-3 × 5 = 0.455.
 * A null first argument selects SI units, and "English" selects the English form.
 */
using System;
using Xunit;

public class HelperTests
{
    const Double Ks = 1e-5;

    [Fact]
    public void ClosedFormConductivitiesMatchTheirBetaIntegrals()
    {
        var mualem = VanGenuchtenFunctions.VanGenuchtenConductivity(-7.0, 0.45, 0.05, -0.1, 2.5, Ks, 0.5);
        var burdine = VanGenuchtenFunctions.VanGenuchtenConductivityAlt(-7.0, 0.45, 0.05, -0.1, 2.5, Ks, 0.5);

        // With n 2.5, the Mualem closed form uses m = 1 - 1/n = 0.6 and the Burdine closed form
        // uses m = 1 - 2/n = 0.2. Each must equal its beta integral to 9 places as a ratio.
        Assert.Equal(1.0, VanGenuchtenFunctions.VanGenuchtenBetaIntegral(-7.0, 0.45, 0.05, -0.1, 1.0 - 1.0 / 2.5, 2.5, Ks, 0.5) / mualem, 9);
        Assert.Equal(1.0, VanGenuchtenFunctions.VanGenuchtenBurdineIntegral(-7.0, 0.45, 0.05, -0.1, 1.0 - 2.0 / 2.5, 2.5, Ks, 0.5) / burdine, 9);
    }

    [Fact]
    public void VelocitySolvesTheForchheimerQuadratic()
    {
        var darcy = VanGenuchtenFunctions.VanGenuchtenConductivity(-3.0, 0.45, 0.05, -0.1, 2.0, 1e-3, 0.5);
        // The drag coefficient is 0.55 × √(ρ / (g μ)), taken at 15 degrees in SI.
        var drag = 0.55 * Math.Sqrt(WaterProperties.WaterDensity(null, 15.0) / (PhysicalConstants.GravityAcceleration(null) * WaterProperties.WaterViscosity(null, 15.0)));
        var x = VanGenuchtenFunctions.VanGenuchtenVelocity(null, -3.0, 0.45, 0.05, -0.1, 2.0, 1e-3, 0.5, 3.0, 4.0, 0.55, 15.0);

        // The gradient (3, 4) has length 5. The returned velocity x must satisfy x + √K × drag × 5
        // × x² = K.
        Assert.Equal(1.0, (x + Math.Sqrt(darcy) * drag * 5.0 * x * x) / darcy, 12);
    }

    [Fact]
    public void WaterPropertiesAndGravityGiveKnownValuesInBothForms()
    {
        Assert.Equal(0.99997495, WaterProperties.WaterDensity(null, 3.983035), 12);
        // 39.2 °F is 4 °C, and the English density is the SI value times 1.94032033. The SI
        // reference is taken at 3.983035, so only 7 places are checked.
        Assert.Equal(1.94032033 * 0.99997495, WaterProperties.WaterDensity("English", 39.2), 7);
        Assert.Equal(1.0016e-6, WaterProperties.WaterViscosity(null, 20.0), 0.005e-6);
        Assert.Equal(2.0919e-5, WaterProperties.WaterViscosity("English", 68.0), 0.01e-5);
        Assert.Equal(32.174, PhysicalConstants.GravityAcceleration("English"), 3);
    }

    [Fact]
    public void BrooksCoreyCurvesFollowTheirBranches()
    {
        // With air entry -5 and λ 0.5: at -2 the result stays saturated at 0.45. At -20, Se =
        // (5/20)^0.5 = 0.5, giving 0.05 + 0.40 × 0.5 = 0.25.
        Assert.Equal(0.455, BrooksCoreyCurves.PiecewisePowerCurve(5.0, 1e-3, 0.45, 0.05, -5.0, 0.5), 12);
        Assert.Equal(0.45, BrooksCoreyCurves.PiecewisePowerCurve(-2.0, 1e-3, 0.45, 0.05, -5.0, 0.5), 12);
        Assert.Equal(0.25, BrooksCoreyCurves.PiecewisePowerCurve(-20.0, 1e-3, 0.45, 0.05, -5.0, 0.5), 12);
        // With Se 0.5, the exponents 6.5 and 5.5 equal l + 2 + 2/λ and l + 1 + 2/λ for l 0.5 and λ
        // 0.5.
        Assert.Equal(Ks * Math.Pow(0.5, 6.5), BrooksCoreyCurves.MualemConductivity(-20.0, 0.45, 0.05, -5.0, 0.5, Ks, 0.5), 15);
        Assert.Equal(Ks * Math.Pow(0.5, 5.5), BrooksCoreyCurves.BurdineConductivity(-20.0, 0.45, 0.05, -5.0, 0.5, Ks, 0.5), 15);
    }

    // 0.5 erfc(1 / sqrt(2)) = 1 - Phi(1)
    const Double UpperTailAtOne = 0.15865525393;
    // Kosugi conductivity at the median pressure with sigma 1 and l 0.5
    static readonly Double ConductivityAtMedian = Ks * Math.Sqrt(0.5) * UpperTailAtOne * UpperTailAtOne;

    [Fact]
    public void ErfcFunctionsFollowTheirBranches()
    {
        // At the median pressure -10, Se is 0.5, so θ = 0.05 + 0.20 = 0.25. At positive pressure
        // the conductivity is exactly Ks.
        Assert.Equal(0.455, ErfcFunctions.ErfcWaterContent(5.0, 1e-3, 0.45, 0.05, -10.0, 1.0), 12);
        Assert.Equal(0.25, ErfcFunctions.ErfcWaterContent(-10.0, 1e-3, 0.45, 0.05, -10.0, 1.0), 12);
        Assert.Equal(Ks, ErfcFunctions.ErfcConductivity(5.0, 0.45, 0.05, -10.0, 1.0, Ks, 0.5));
        Assert.Equal(ConductivityAtMedian, ErfcFunctions.ErfcConductivity(-10.0, 0.45, 0.05, -10.0, 1.0, Ks, 0.5), 15);
    }

    [Fact]
    public void RationalFunctionsFollowTheirBranches()
    {
        // With parameters 4 and 2, pressure -2 gives half of both: Se 0.5, so θ = 0.25, and K =
        // 0.5 Ks.
        Assert.Equal(0.455, RationalFunctions.RationalSaturation(5.0, 1e-3, 0.45, 0.05, 4.0, 2.0), 12);
        Assert.Equal(0.25, RationalFunctions.RationalSaturation(-2.0, 1e-3, 0.45, 0.05, 4.0, 2.0), 12);
        Assert.Equal(Ks, RationalFunctions.RationalConductivity(5.0, Ks, 4.0, 2.0));
        Assert.Equal(0.5 * Ks, RationalFunctions.RationalConductivity(-2.0, Ks, 4.0, 2.0), 15);
    }

    // At the median pressure -10 with limit -1e6: capillary 0.45 / 2, adsorbed 0.05 (1 - 1/6), half of it counted
    const Double SaturationAtMedian = 0.225 + 0.5 * 0.05 * 5.0 / 6.0;

    [Fact]
    public void LognormalFunctionsFollowTheirBranches()
    {
        Assert.Equal(0.455, LognormalFunctions.LognormalSaturation(5.0, 1e-3, 0.45, 0.05, -10.0, 1.0, -1e6), 12);
        Assert.Equal(SaturationAtMedian, LognormalFunctions.LognormalSaturation(-10.0, 1e-3, 0.45, 0.05, -10.0, 1.0, -1e6), 12);

        // A central difference over ±0.001 around -10, with compressibility 0, gives dS/dp.
        // ConductivityDerivative at ln 10 must match it to 6 places.
        var slope = (LognormalFunctions.LognormalSaturation(-9.999, 0.0, 0.45, 0.05, -10.0, 1.0, -1e6)
                     - LognormalFunctions.LognormalSaturation(-10.001, 0.0, 0.45, 0.05, -10.0, 1.0, -1e6)) / 0.002;
        Assert.Equal(1.0, LognormalFunctions.ConductivityDerivative(Math.Log(10.0), 0.45, 0.05, -10.0, 1.0, -1e6) / slope, 6);

        Assert.Equal(Ks, LognormalFunctions.IntegrateConductivity(5.0, 0.45, 0.05, -10.0, 1.0, -1e6, Ks, 0.5));
        // without an adsorbed part the Mualem integral is the erfc closed form
        Assert.Equal(1.0, LognormalFunctions.IntegrateConductivity(-10.0, 0.45, 0.0, -10.0, 1.0, -1e6, Ks, 0.5)
                          / ConductivityAtMedian, 4);
    }

    [Fact]
    public void ConductivityModelsFollowTheirBranches()
    {
        Assert.Equal(0.455, ConductivityModels.CompositeSaturation(5.0, 1e-3, 0.45, 0.05, -10.0, 1.0, -1e6), 12);
        Assert.Equal(SaturationAtMedian, ConductivityModels.CompositeSaturation(-10.0, 1e-3, 0.45, 0.05, -10.0, 1.0, -1e6), 12);
        // ConductivityTerm reaches the same erfc closed form even with an adsorbed part of 0.05.
        Assert.Equal(ConductivityAtMedian, ConductivityModels.ConductivityTerm(-10.0, 0.45, 0.05, -10.0, 1.0, -1e6, Ks, 0.5), 15);
        // At positive pressure the composite conductivity is exactly Ks, whatever the film
        // arguments.
        Assert.Equal(Ks, ConductivityModels.CompositeConductivity(null, 5.0, 0.4, 0.45, 0.05, -10.0, 1.0, -1e6, Ks, 0.5, 1e-4, 20.0, 1.0, -6e-20));

        // English: thickness in ft, pressure in psf, 1 Pa = 0.0208854 psf
        Assert.Equal(1.0, ConductivityModels.ViscosityTerm("English", 1e-8 * 3.2808399, 68.0, 1.0)
                          / (ConductivityModels.ViscosityTerm(null, 1e-8, 20.0, 1.0) * 1000.0 * 0.0208854), 5);

        // the film thickness found is the one whose disjoining pressure balances the suction
        foreach (var thickness in new[] { 2e-8, 5e-9 })
        {
            // The suction is built from the two terms at a chosen thickness. Films thicker than
            // 1e-8 use h²/3 for flow and thinner ones use the energy integral over 12h. The values
            // 2e-8 and 5e-9 each take one branch.
            var pressure = -(ConductivityModels.ViscosityTerm(null, thickness, 20.0, 1.0) + ConductivityModels.PermeabilityTerm(null, thickness, -6e-20));
            var flow = thickness > 1e-8
                ? 1.0 / 3.0 * thickness * thickness
                : WaterProperties.EnergyIntegral(null, thickness, 20.0) / (12.0 * thickness);
            var expected = 12.0 / (Math.PI * 1e-4) * 0.6 * thickness * WaterProperties.WaterDensity(null, 20.0) * 9.80665 / WaterProperties.WaterViscosity(null, 20.0) * flow;
            Assert.Equal(1.0, ConductivityModels.MoistureIntegral(null, pressure, 0.4, 1e-4, 20.0, 1.0, -6e-20) / expected, 3);
        }
    }

    [Fact]
    public void MixtureDensityIsWaterWithoutSaltAndAgreesInBothForms()
    {
        // With no salt the result is pure water density at 20 degrees. The English form at 68 °F
        // is that value times 1.94032033.
        Assert.Equal(0.9982067, MixtureProperties.MixtureDensity(null, 20.0, 0.0), 6);
        Assert.Equal(1.94032033 * 0.9982067, MixtureProperties.MixtureDensity("English", 68.0, 0.0), 6);

        var brine = MixtureProperties.MixtureDensity(null, 20.0, 0.1);
        Assert.True(brine > 1.0);
        // The English salt argument is scaled by the same 1.94032033, and the result must then
        // equal the scaled SI brine density.
        Assert.Equal(1.0, MixtureProperties.MixtureDensity("English", 68.0, 0.1 * 1.94032033) / (1.94032033 * brine), 9);
    }
}
