/*
 * Outcomes of an SNMP request. Values 0 to 18 line up with SNMP error-status codes and 128 to 130
 * with the SNMPv2 exception values.
 */
using System.Diagnostics.CodeAnalysis;

namespace BelriRo.Utils.CommonLib.SNMP
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public enum MibConnectResult
    {
        /// <summary>
        /// Negative values are local states, not SNMP codes: ConnectionError is -2 and Initialize
        /// is -1.
        /// </summary>
        ConnectionError = -2,
        Initialize = -1,
        Success = 0,
        TooBig = 1,
        NoSuchName = 2,
        BadValue = 3,
        ReadOnly = 4,
        GenErr = 5,
        NoAccess = 6,
        WrongType = 7,
        WrongLength = 8,
        WrongEcoding = 9,
        WrongValue = 10,
        NoCreation = 11,
        InconsistentValue = 12,
        ResourceUnavailale = 13,
        CommitFaild = 14,
        UndoFaild = 15,
        NotWriteable = 17,
        InconsitentName = 18,

        NoSuchObject = 128,
        NoSuchInstance = 129,
        EndofMibView = 130
    }
}
