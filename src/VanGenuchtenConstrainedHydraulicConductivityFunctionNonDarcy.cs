/*
 * Computes a non-Darcy conductivity from the van Genuchten model. It stores the Darcy conductivity
 * as a custom parameter, reads the water gradient components from the host context, and passes
 * both to VanGenuchtenVelocity, using the algorithm setting read once at construction.
 */
using Gsi;
using System;

[Label("van Genuchten (Constrained) - Hydraulic Conductivity Function (Non-Darcy)")]
public class VanGenuchtenConstrainedHydraulicConductivityFunctionNonDarcy : ShallowContext
{
    readonly String algorithm;
    [Label("Saturated Volumetric Water Content")]
    public Double saturatedVolWaterContent;

    [Label("Residual Volumetric Water Content")]
    public Double residualVolWaterContent;

    [Label("Parameter alpha")]
    public Double parameterAlpha;

    [Label("Parameter n")]
    public Double parameterN;

    [Label("Saturated Hydraulic Conductivity")]
    public Double saturatedHydraulicConductivity;

    [Label("Parameter l")]
    public Double parameterL;

    [Label("Form Drag Constant")]
    public Double formDragConstant;

    [Label("Temperature")]
    public Double temperature;

    public VanGenuchtenConstrainedHydraulicConductivityFunctionNonDarcy()
    {
        // This setting is passed to VanGenuchtenVelocity as its unit form, where only "English"
        // changes the constants.
        algorithm = Document.Get("HydraulicConductivityFunctionNonDarcyAlgorithm");
    }

    public Double Calculate(Double waterPressure)
    {
        Double gradientX;
        Double gradientY;
        try
        {
            // VanGenuchtenConductivity derives m = 1 - 1/n itself from parameterN.
            SetParam(DataParamType.eCustomParam1, VanGenuchtenFunctions.VanGenuchtenConductivity(waterPressure, saturatedVolWaterContent,
                    residualVolWaterContent, parameterAlpha, parameterN, saturatedHydraulicConductivity, parameterL));
            gradientX = GetParam(DataParamType.eWaterGradientX);
            gradientY = GetParam(DataParamType.eWaterGradientY);
        }
        catch
        {
            // If storing or reading any parameter throws, the zero gradient makes
            // VanGenuchtenVelocity return the plain Darcy conductivity.
            gradientX = 0;
            gradientY = 0;
        }

        return VanGenuchtenFunctions.VanGenuchtenVelocity(algorithm, waterPressure, saturatedVolWaterContent,
               residualVolWaterContent, parameterAlpha, parameterN, saturatedHydraulicConductivity,
               parameterL, gradientX, gradientY, formDragConstant, temperature);
    }
}
