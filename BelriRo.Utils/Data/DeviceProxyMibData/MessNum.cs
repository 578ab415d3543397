namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    /// <summary>
    /// Value types of OidData.MessType: the BER tags that Library.Network.Snmp uses, and that
    /// ProxyOidData.csv types are read as.
    /// </summary>
    public enum MessNum
    {
        INTEGER = 0x02,
        STRING = 0x04,
        OID = 0x06,
        IpAdress = 0x40,
        Counter = 0x41
    }
}
