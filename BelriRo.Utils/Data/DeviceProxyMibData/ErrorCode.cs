namespace BelriRo.Utils.Data.DeviceProxyMibData
{
    /// <summary>
    /// Result of a check before a value is stored, as an SNMP error-status number (RFC 3416), so
    /// the agent can put it into its response. The agent turns 7, 8 and 10 into badValue and 6 and
    /// 17 into noSuchName for SNMPv1.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>noError</summary>
        Success = 0,
        /// <summary>genErr: also given for a write to a read-only object.</summary>
        GeneralError = 5,
        /// <summary>wrongType: the value's type is not the object's type.</summary>
        InconsistentSyntaxType = 7,
        /// <summary>wrongLength: a string outside the object's size range.</summary>
        InconsistentVALUE = 8,
        /// <summary>wrongValue: an integer outside the object's range.</summary>
        WrongValue = 10,
        /// <summary>notWritable: the OID is not in the supported list.</summary>
        OutOfRangeOID = 17
    }
}
