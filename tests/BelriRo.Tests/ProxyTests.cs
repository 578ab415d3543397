/*
 * Drives the shared proxy MIB store through the Get, GetNext and Set calls the SNMP agent makes,
 * then through USB collection and a live SNMPv1 agent on localhost. Each test gets a new temporary
 * user folder and a new device id, seeded in the constructor with three OIDs. Dispose puts back
 * the user and log folders captured at construction, because both are process-wide. The collection
 * tests need DiscoverUsb to find exactly one printer and the OID list beside the test binaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BelriRo.Utils.APPLib.ApplicationLog;
using BelriRo.Utils.APPLib.Ini;
using BelriRo.Utils.APPLib.MachineInfoManager;
using BelriRo.Utils.Controller;
using BelriRo.Utils.Data.DeviceProxyMibData;
using BelriRo.Utils.Function.Discovery;
using BelriRo.Utils.Function.Proxy;
using Library.Network.Snmp;
using Xunit;

namespace BelriRo.Tests
{
    /// <summary>
    /// The proxy MIB store (ProxyMib.data, checked against ProxyOidData.csv) as the proxy's SNMP
    /// agent calls it. The store is saved in the user folder, so the tests share its collection.
    /// </summary>
    [Collection("UserFolder")]
    public class ProxyTests : IDisposable
    {
        /// <summary>
        /// Only sysLocation, hrDeviceStatus and the page count are seeded. sysContact and the other
        /// OIDs here exist only as list entries or as items the collector produces.
        /// </summary>
        private const string SysContact = "1.3.6.1.2.1.1.4.0";
        private const string SysLocation = "1.3.6.1.2.1.1.6.0";
        private const string HrDeviceStatus = "1.3.6.1.2.1.25.3.2.1.5.1";
        private const string PageCount = "1.3.6.1.2.1.43.10.2.1.4.1.1";
        private const string BrInfoMaintenance = "1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0";
        private const string PrtAlertIndex = "1.3.6.1.2.1.43.18.1.1.1.1";

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "belriro-proxy-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Both are read as fields are initialised, before the constructor moves the user folder,
        /// so Dispose restores the values from before the test.
        /// </summary>
        private readonly string _savedUserFolder = AppInfo.UserFolder;
        private readonly string _savedLogFolder = ApplicationLogger.LogFolderPath1St;
        /// <summary>
        /// The store instance is shared across tests, so a fresh device id keeps entries that
        /// earlier tests left from showing up in GetNext or walks.
        /// </summary>
        private readonly string _device = Guid.NewGuid().ToString();
        private readonly DeviceProxyMibDataManager _store = DeviceProxyMibDataManager.Instance;

        public ProxyTests()
        {
            Directory.CreateDirectory(_folder);
            // Set before seeding so the store's saved file goes to the temporary folder. The seed
            // uses the SNMP type tags 0x41 (Counter32), 0x04 (OCTET STRING) and 0x02 (INTEGER).
            AppInfo.UserFolder = _folder;
            // What the collector stores for a device (values as read over PJL/PML).
            Assert.True(_store.SetFromProxyMibDataCollector(new List<OidData>
            {
                new OidData { Oid = PageCount, MessType = 0x41, Integer = 1234 },
                new OidData { Oid = SysLocation, MessType = 0x04, Ostring = "Room 1", HexVal = string.Empty },
                new OidData { Oid = HrDeviceStatus, MessType = 0x02, Integer = 2 },
            }, _device));
        }

        public void Dispose()
        {
            AppInfo.UserFolder = _savedUserFolder;
            ApplicationLogger.LogFolderPath1St = _savedLogFolder;
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Builds an OCTET STRING binding with an empty HexVal, the same form as the seeded
        /// sysLocation value.
        /// </summary>
        private static OidData Text(string oid, string value)
        {
            return new OidData { Oid = oid, MessType = 0x04, Ostring = value, HexVal = string.Empty };
        }

        [Fact]
        public void Set_WritesOnlyWritableOidsOfTheirOwnType_AndGetNextEndsAfterTheLastOid()
        {
            // The agent checks first (write false) and writes after every binding passed.
            Assert.Equal((int)ErrorCode.Success, _store.Set(_device, Text(SysLocation, "Room 2"), false));
            Assert.Equal("Room 1", _store.Get(_device, SysLocation).Ostring);
            Assert.Equal((int)ErrorCode.Success, _store.Set(_device, Text(SysLocation, "Room 2"), true));
            // Get also takes an address and a MAC after the OID, and the written value comes back
            // with them too.
            Assert.Equal("Room 2", _store.Get(_device, SysLocation, "127.0.0.1", "020000000001").Ostring);

            // hrDeviceStatus is read-only. A write of the right type is refused with GeneralError,
            // and the stored 2 stays.
            Assert.Equal((int)ErrorCode.GeneralError, _store.Set(_device, new OidData { Oid = HrDeviceStatus, MessType = 0x02, Integer = 3 }, true));
            Assert.Equal(2, _store.Get(_device, HrDeviceStatus).Integer);
            // An INTEGER sent to the text OID sysContact fails on its type before the value is
            // looked at.
            Assert.Equal((int)ErrorCode.InconsistentSyntaxType, _store.Set(_device, new OidData { Oid = SysContact, MessType = 0x02, Integer = 1 }, true));
            // The type is right here, but 256 characters are refused as a value for sysContact.
            Assert.Equal((int)ErrorCode.InconsistentVALUE, _store.Set(_device, Text(SysContact, new string('x', 256)), true));
            // An OID outside the list is refused and nothing is stored, which the null Get below
            // confirms.
            Assert.Equal((int)ErrorCode.OutOfRangeOID, _store.Set(_device, Text("1.3.6.1.2.1.1.9.0", "x"), true));
            Assert.Null(_store.Get(_device, "1.3.6.1.2.1.1.9.0"));

            // GetNext walks in OID order, not in the order stored, and gives null past the end.
            Assert.Equal(SysLocation, _store.GetNext(_device, "1.3.6.1", null, null).Oid);
            Assert.Equal(HrDeviceStatus, _store.GetNext(_device, SysLocation, null, null).Oid);
            // A query OID that lies between two stored ones, here a child of hrDeviceStatus,
            // returns the next larger stored OID.
            Assert.Equal(PageCount, _store.GetNext(_device, "1.3.6.1.2.1.25.3.2.1.5.1.0", null, null).Oid);
            Assert.Null(_store.GetNext(_device, PageCount, null, null));
            // A device id the store has never seen gives null.
            Assert.Null(_store.GetNext("unknown device", "1.3.6.1", null, null));
        }

        [Fact]
        public async Task Collection_FromTheUsbPrinter_StoresItsBelriRoPjlValues()
        {
            // The stand-in USB printer (listed by stubs/usb-printer-queue.sh), monitored as the
            // GUI's proxy Refresh leaves it.
            var usb = Assert.Single((await DiscoverUsb.Discover()).Item2);
            usb.MonitorSelected = true;
            // Load replaces the singleton's in-memory list with the file's contents, so the save
            // writes that file's devices plus this one.
            MachineBasicInfoManager.Instance.Load(Controller.ProxyMachineInfoFile);
            MachineBasicInfoManager.Instance.AddOrUpdate(usb);
            MachineBasicInfoManager.Instance.Save(Controller.ProxyMachineInfoFile);
            // Points the log at the temporary folder so the assertion below reads this run's log
            // file. Dispose restores the original folder.
            ApplicationLogger.LogFolderPath1St = _folder;

            var result = await Controller.UpdateProxyMibDb(true, true, "%MODELNAME%");

            Assert.Equal(ControllerError.Type.Success, result.Item1.ErrorType);
            // The maintenance log of INFO BELRIRO, black toner (6F) at 8.00 %.
            Assert.Contains("6F010400000320", _store.Get(usb.MachineId, BrInfoMaintenance)?.HexVal);
            // The device's log line carries its serial and the PJL collection result.
            Assert.Contains(usb.Serial + ", MRPjl:Success", File.ReadAllText(ApplicationLogger.GetFilePath()));
        }

        [Fact]
        public async Task Collection_WithoutTheAlertIndexItem_ReturnsOnlyListedOids()
        {
            // The printer reports an alert location, from which the collector makes alert index
            // rows; the store serves only listed OIDs and refuses a response with any other.
            var usb = Assert.Single((await DiscoverUsb.Discover()).Item2);
            // Reads the OID list from the test binaries' folder and drops the alert index entry,
            // so the rows the collector makes from the alert location must be dropped too.
            var list = ProxyOidDataUtil.ReadProxyCollectOidList(AppDomain.CurrentDomain.BaseDirectory);
            list.RemoveAll(x => x.Oid == PrtAlertIndex);

            var result = await ProxyMibDataCollector.Collect(list, usb.ModelName, usb.Serial, usb.ModelType, usb.BrInfoMaintenanceHexString, "%MODELNAME%");

            Assert.Contains(result.Response, x => x.Oid == BrInfoMaintenance);
            // Each returned OID must equal or extend a listed OID by prefix, so table rows under a
            // listed column OID pass.
            Assert.All(result.Response, x => Assert.Contains(list, y => x.Oid.StartsWith(y.Oid)));
        }

        [Fact]
        public void Agent_ServesTheStoreOverSnmpV1_AndTheWalkEndsWithIt()
        {
            // A free port keeps this agent from colliding with other listeners on the machine.
            var port = SnmpTests.FreeUdpPort();

            var config = new SnmpConfig { SnmpPort = port, Snmpv1Enable = true, ReadCommunity = "public", WriteCommunity = "internal" };
            // The agent passes Get, GetNext and Set on to the store. SetMibDbId then picks which
            // device's entries those calls ask for.
            using (var agent = new SnmpAgent("127.0.0.1", config) { GetFunc = _store.Get, GetNextFunc = _store.GetNext, SetFunc = _store.Set })
            using (var manager = new SnmpManager { IpAddress = "127.0.0.1", Port = port })
            {
                agent.SetMibDbId(_device);
                agent.SetStatus(SnmpAgent.SnmpAgentStatus.Online);
                // The status is set to Online before the walk, since the offline agent does not
                // answer, as shown below.
                Assert.Equal(SnmpAgent.SnmpAgentStartError.NoError, agent.AsyncStart());
                manager.SetVer(SnmpBase.Ver1);
                manager.SetReadCommunity("public");

                var walked = new List<OidData>();
                // The walk ends where GetNext returns null, which yields only the three seeded
                // OIDs in OID order.
                Assert.Equal(SnmpManager.ErrNone, manager.Walk("1.3.6.1.2.1", walked));
                Assert.Equal(new[] { SysLocation, HrDeviceStatus, PageCount }, walked.Select(x => x.Oid));
                Assert.Equal("Room 1", walked[0].Ostring);
                Assert.Equal(1234, walked[2].Integer);

                // Offline (the USB printer did not answer) the agent is silent.
                agent.SetStatus(SnmpAgent.SnmpAgentStatus.Offline);
                // With no retry and a 500 ms timeout, Load gives up after a single short wait.
                manager.Retry = 0;
                manager.Timeout = 500;
                // Clearing removes the bindings of earlier requests so only sysLocation is
                // requested.
                manager.OidMessClear();
                manager.AddRequestOid(SysLocation);
                Assert.Equal(SnmpManager.ErrTimeout, manager.Load());
            }
        }
    }
}
