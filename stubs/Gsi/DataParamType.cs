// Stand-in for the add-in SDK of the host program that loads these add-ins; the host is not rebuilt here.
namespace Gsi
{
    public enum DataParamType
    {
        eCustomParam1,
        eWaterGradientX,
        eWaterGradientY
    }
}
