/*
 * Pairs a collector status with the OID values that were returned.
 */
using Library.Network.Snmp;
using System.Collections.Generic;

namespace BelriRo.Utils.Function.Proxy
{
    public class ProxyMibDataCollectorResult
    {
        public ProxyMibDataCollectorStatus Status;
        public List<OidData> Response;

        /// <summary>
        /// A status-only result leaves Response null, so readers check it before use.
        /// </summary>
        public ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus status)
        {
            this.Status = status;
            this.Response = null;
        }

        public ProxyMibDataCollectorResult(ProxyMibDataCollectorStatus status, List<OidData> mibVal)
        {
            this.Status = status;
            this.Response = mibVal;
        }

        /// <summary>
        /// A bare value list is treated as a success.
        /// </summary>
        public ProxyMibDataCollectorResult(List<OidData> mibVal)
        {
            this.Status = ProxyMibDataCollectorStatus.Success;
            this.Response = mibVal;
        }
    }
}
