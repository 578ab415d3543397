/*
 * Holds the options for a discovery or refresh run: which channels to use (broadcast, unicast,
 * USB, agent), their target lists, limits, and the progress and cancellation hooks.
 */
using BelriRo.Utils.APPLib.Ini;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BelriRo.Utils.Controller
{
    public class DiscoverParam<T>
    {
        public System.IProgress<T> Progress { get; set; } = null;

        /// <summary>
        /// The default token comes from a source nothing else holds, so it is never cancelled.
        /// </summary>
        public CancellationToken Cancel { get; set; } = new CancellationTokenSource().Token;

        public bool EnableBroadcast { get; set; } = true;

        public bool EnableUnicast { get; set; } = false;

        public List<string> Broadcast { get; set; } = new List<string>();

        public List<string> Unicast { get; set; } = new List<string>();

        public List<ConfigurationTargetIpRange> Iprange { get; set; } = new List<ConfigurationTargetIpRange>();

        public bool EnableUsb { get; set; } = true;

        public int MaxTask { get; set; } = 1500;

        public bool EnableAgent { get; set; } = false;

        public List<string> Agent { get; set; } = new List<string>();

        public int AgentPort { get; set; } = 11561;
        
        /// <summary>
        /// DeviceRefresh passes this to the DiscoverNetwork constructor.
        /// </summary>
        public int Timeout { get; set; } = 3;
    }
}
