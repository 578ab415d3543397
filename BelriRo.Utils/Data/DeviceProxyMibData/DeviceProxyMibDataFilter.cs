/*
 * Answers three fixed SNMP OIDs with data from this process instead of from a device: the caller's
 * IP string, the caller's MAC as a hex value, and the local machine name hex-encoded. The single
 * shared instance fills OidFuncList in its private constructor. Callers look up an OID there and
 * invoke the delegate with the OID, ip and mac to report.
 */
using Library.Network.Snmp;

namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    internal class DeviceProxyMibDataFilter
    {
        /// <summary>
        /// Every entry receives all three arguments, even the ones its builder ignores, so one
        /// lookup-and-invoke path serves all OIDs.
        /// </summary>
        public delegate OidData Func(string oid, string ip, string mac);

        public readonly System.Collections.Generic.Dictionary<string, Func> OidFuncList =
            new System.Collections.Generic.Dictionary<string, Func>();

        private static OidData PsTcpipAddress(string oid, string ip, string mac)
        {
            return new OidData
            {
                Oid = oid,
                Ostring = ip,
                MessType = (int)MessNum.IpAdress
            };
        }

        /// <summary>
        /// The mac argument goes into HexVal unchanged and Ostring stays empty, so any hex
        /// formatting must already be done by the caller.
        /// </summary>
        private OidData IfPhysAddress(string oid, string ip, string mac)
        {
            return new OidData
            {
                Oid = oid,
                Ostring = string.Empty,
                MessType = (int)MessNum.STRING,
                HexVal = mac
            };
        }

        private OidData SysName(string oid, string ip, string mac)
        {
            // The ASCII bytes of the machine name become hex without separators; for example,
            // "PC1" gives bytes 50-43-31, which becomes "504331".
            return new OidData
            {
                Oid = oid,
                Ostring = string.Empty,
                MessType = (int)MessNum.STRING,
                HexVal =
                    System.BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(System.Environment.MachineName))
                        .Replace("-",
                            string.Empty)
            };
        }

        #region singleton

        public static DeviceProxyMibDataFilter Instance { get; } = new DeviceProxyMibDataFilter();

        //コンストラクタ
        private DeviceProxyMibDataFilter()
        {
            // Dictionary.Add throws on a duplicate key, so each OID may be registered only once
            // here.
            OidFuncList.Add("1.3.6.1.4.1.1240.2.3.4.5.2.3.0", PsTcpipAddress);
            OidFuncList.Add("1.3.6.1.2.1.2.2.1.6.1", IfPhysAddress);
            OidFuncList.Add("1.3.6.1.2.1.1.5.0", SysName);
        }

        #endregion
    }
}
