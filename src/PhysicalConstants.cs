/*
 * Returns physical constants as an SI value times a conversion factor. The factor stays 1 unless
 * the form string is exactly "English", so any other string gets the SI value.
 */
using System;

internal static class PhysicalConstants
{
    public static Double BoltzmannConstant(String form)
    {
        Double factor = 1.0;

        if (form == "English")
            factor = 0.737562;

        return factor * 1.3807e-23;
    }

    public static Double ElementaryCharge(String form)
    {
        Double factor = 1.0;

        if (form == "English")
            factor = 6.241418050181001e+18;

        return factor * 1.6022e-19;
    }

    public static Double VacuumPermittivity(String form)
    {
        Double factor = 1.0;

        // Reuses the charge value from ElementaryCharge and the factor from BoltzmannConstant as
        // separate literals, so changing those methods leaves this factor unchanged.
        if (form == "English")
            factor = 1.0 / (Math.Pow(1.6022e-19, 2.0) * 0.737562 * 3.2808399);

        return factor * 8.8542e-12;
    }

    public static Double GravityAcceleration(String form)
    {
        Double factor = 1.0;

        if (form == "English")
            factor = 3.2808399;

        return factor * 9.80665;
    }

    public static Double StefanBoltzmannConstant(String form)
    {
        Double factor = 1.0;

        if (form == "English")
            factor = 68.52176586;

        return factor * 5.67036713e-11;
    }
}
