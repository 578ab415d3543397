namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    /// <summary>
    /// Access of a supported OID, as ProxyOidDataUtil reads the readwriteProperty column of
    /// ProxyOidData.csv ("readonly" gives 0).
    /// </summary>
    public enum OidDataManager
    {
        Read = 0
    }
}
