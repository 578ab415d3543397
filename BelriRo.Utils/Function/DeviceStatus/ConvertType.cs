/*
 * Chooses between two device status conversions, NearEnd (0) and Replace (1).
 */
namespace BelriRo.Utils.Function.DeviceStatus
{
    public enum ConvertType
    {
        NearEnd,
        Replace
    }
}
