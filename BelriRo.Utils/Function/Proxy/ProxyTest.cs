/*
 * Checks whether an SNMP agent answers on this host's own IPv4 addresses, and runs a USB PJL check
 * through the MIB collector. SnmpAgentTest builds an SnmpConfig from the proxy configuration and
 * then queries one OID on each non-loopback address, using SNMPv1 and/or SNMPv3 as enabled, with a
 * fresh SnmpManager per address. The test passes if at least one address succeeded with either
 * version. UsbPjlTest delegates to UpdateProxyMibDb for monitored machines only.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using Library.Network.Snmp;
using BelriRo.Utils.APPLib;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.ApplicationLog;

namespace BelriRo.Utils.Function.Proxy
{
    public class ProxyTest
    {
        public static bool SnmpAgentTest(ConfigurationControlProxy proxyConfig)
        {
            // With both versions disabled nothing is probed and the test fails at once.
            if (!proxyConfig.SectionEtc.Snmpv1Enable && !proxyConfig.SectionEtc.Snmpv3Enable)
            {
                ApplicationLogger.Error(LogCategory.Proxy, "SNMPv1 and  SNMPv3 disenable.");
                return false;
            }

            var resultDic = new Dictionary<string, bool>();

            var snmpConfig = new SnmpConfig();
            proxyConfig.SectionEtc.ConvertToSnmpConfig(snmpConfig);
            // The port from the proxy section is assigned after the conversion, so it wins over
            // any port the conversion set.
            snmpConfig.SnmpPort = proxyConfig.SectionProxy.SnmpPortNumber;

            var ipList = GetIPaddress();

            foreach (var ip in ipList)
            {
                if (string.IsNullOrEmpty(ip) || ip == "127.0.0.1")
                {
                    continue;
                }

                // Each flag starts as its enable setting and is only cleared on failure, so a
                // disabled version stays false and never counts as success.
                var v1 = proxyConfig.SectionEtc.Snmpv1Enable;
                var v3 = proxyConfig.SectionEtc.Snmpv3Enable;

                using (var snmpManager = new SnmpManager())
                {
                    snmpManager.OidMessClear();
                    snmpManager.AsyncCallback = false;
                    snmpManager.IpAddress = ip;
                    snmpManager.Port = snmpConfig.SnmpPort;
                    // The same single requested OID serves both the v1 and the v3 query made
                    // through this manager.
                    snmpManager.AddRequestOid("1.3.6.1.2.1.2.2.1.6.1");


                    // SNMPv1
                    if (proxyConfig.SectionEtc.Snmpv1Enable)
                    {
                        snmpManager.SetReadCommunity(proxyConfig.SectionEtc.Snmpv1ReadCommunityName);
                        snmpManager.SetVer(0);

                        // The load result and the error status are checked separately, so one
                        // failed query can log both errors.
                        if (snmpManager.Load() != 0)
                        {
                            v1 = false;
                            ApplicationLogger.Error(LogCategory.Proxy, $"{ip}: SNMPv1 Load Error.");
                        }

                        if (snmpManager.GetErrorStatus() != 0)
                        {
                            v1 = false;
                            ApplicationLogger.Error(LogCategory.Proxy, $"{ip}: SNMPv1 Error Status.");
                        }

                        if (v1)
                        {
                            ApplicationLogger.Inform(LogCategory.Proxy, $"{ip}: SNMPv1 success.");
                        }
                    }


                    // SNMPv3
                    if (proxyConfig.SectionEtc.Snmpv3Enable)
                    {
                        // The v3 query reuses the manager already set up for v1, switching only
                        // the version and the v3 credentials.
                        snmpManager.SetVer(3);
                        snmpManager.SetV3AuthProto(snmpConfig.V3AuthProto);

                        // Plain-text key type sets the passwords; otherwise the localized binary
                        // keys are set and both passwords are cleared to empty strings.
                        if (snmpConfig.KeyType == SnmpConfig.SnmpV3KeyType.PlainText)
                        {
                            snmpManager.SetV3AuthPassword(snmpConfig.AuthenticationPassword);
                            snmpManager.SetV3PrivacyPassword(snmpConfig.PrivacyPassword);
                        }
                        else
                        {
                            snmpManager.SetV3LocalizedAuthKey(snmpConfig.AuthenticationBinaryKey);
                            snmpManager.SetV3LocalizedPrivacyKey(snmpConfig.PrivacyBinaryKey);
                            snmpManager.SetV3AuthPassword(string.Empty);
                            snmpManager.SetV3PrivacyPassword(string.Empty);
                        }
                        snmpManager.SetV3UserName(snmpConfig.UserName);
                        snmpManager.SetV3ContextName(snmpConfig.ContextName);
                        snmpManager.SetV3PrivacyProto(snmpConfig.V3PrivacyProto);
                        snmpManager.SetV3GlobalDataMsgFlag(0x07);

                        if (snmpManager.Loadv3() != 0)
                        {
                            v3 = false;
                            ApplicationLogger.Error(LogCategory.Proxy, $"{ip}: SNMPv3 Load Error.");
                        }

                        if (snmpManager.GetErrorStatus() != 0)
                        {
                            v3 = false;
                            ApplicationLogger.Error(LogCategory.Proxy, $"{ip}: SNMPv3 Error Status.");
                        }

                        if (v3)
                        {
                            ApplicationLogger.Inform(LogCategory.Proxy, $"{ip}: SNMPv3 success.");
                        }
                    }
                }
                // An address counts as passing when either version succeeded on it.
                resultDic.Add(ip, (v1 || v3));
            }
            // False when no address passed, including when no probe-able address was found at all.
            return resultDic.ContainsValue(true);
        }

        /// <summary>
        /// Besides returning per-machine statuses, this updates the MIB store and may rewrite the
        /// machine-info files as UpdateProxyMibDb does.
        /// </summary>
        public static async System.Threading.Tasks.Task<List<ProxyMibDataCollectorMainResult>> UsbPjlTest(string proxyModelName)
        {
            return await ProxyMibDataCollectorMain.UpdateProxyMibDb(true, proxyModelName);
        }

        /// <summary>
        /// From each interface that is up, only the first IPv4 unicast address is taken because of
        /// the break; interfaces with no IPv4 address contribute nothing.
        /// </summary>
        private static List<string> GetIPaddress()
        {
            var nics = NetworkInterface.GetAllNetworkInterfaces();
            List<string> IP = new List<string>();

            foreach (NetworkInterface n in nics) {

                if (n.OperationalStatus == OperationalStatus.Up) {

                    foreach (UnicastIPAddressInformation i in n.GetIPProperties().UnicastAddresses) {

                        if (i.Address.AddressFamily == AddressFamily.InterNetwork) {

                            IP.Add(i.Address.ToString());
                            break;
                        }
                    }


                }
            }
            return IP;
        }
    }
}
