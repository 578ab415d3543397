/*
 * SNMP protocol versions: V1, V2C (community-based version 2) and V3.
 */
namespace BelriRo.Utils.CommonLib.SNMP
{
    public enum SnmpVer
    {
        V1,

        V2C,

        V3
    }
}
