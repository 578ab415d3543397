/*
 * Device model families, with Unknown declared last at value 5.
 */
namespace BelriRo.Utils
{
    public enum ModelType
    {
        Ink,
        Laser,
        Cobra,
        Ads,
        Cds,
        Unknown
    }
}
