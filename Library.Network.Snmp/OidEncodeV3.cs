/*
 * Builds SNMPv3 messages with the BER helpers inherited from OidEncode. BerEncodeV3 works inside
 * out, wrapping each finished part in a new stream so its length is known before its tag:
 * bindings, PDU, scoped PDU (encrypted by encrypt_scoped_pdu when the privacy flag is set),
 * security parameters, global data. It assembles the whole message once with a zeroed
 * authentication field and passes those bytes and snmp to V3Util.GenerateHmac. It then writes the
 * final message to encpt with the security parameters rebuilt from snmp.V3AuthParameters.
 * BerEncodev3_report writes a fixed message with no bindings and blank security fields; neither
 * method writes to encpt before its other parts are built.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace Library.Network.Snmp
{
    /// <summary>
    /// All members are static and call the protected helpers of OidEncode directly.
    /// </summary>
    internal class OidEncodeV3 :OidEncode
    {
        /// <summary>
        /// Returns 0, or SNMP_CLASS_ERROR when a binding's name or identifier value has fewer than
        /// two parts. The PduLen and mess1_len to mess4_len counters only sum helper results; every
        /// length written comes from stream lengths. Output layout: SEQUENCE { version, global data
        /// SEQUENCE, OCTET STRING holding the security SEQUENCE, then the scoped PDU or an OCTET
        /// STRING of its cipher text }.
        /// </summary>
        public static int BerEncodeV3(SnmpBase snmp,MemoryStream encpt)
        {
            int i, j;
            int mess1_len = 0, mess2_len = 0, mess3_len = 0, mess4_len = 0;
            byte[] msgFlags = new byte[1];
            // Twelve zero bytes hold the authentication field's place in the bytes given to the
            // MAC step; the final message carries snmp.V3AuthParameters there instead.
            byte[] authPlaceholder = new byte[12];
            // encOidPt measures each binding during the loop and is later refilled with the
            // complete message that goes to the MAC step.
            MemoryStream encOidPt = new MemoryStream();
            MemoryStream scopedPduPt = new MemoryStream();
            MemoryStream pduHeaderPt = new MemoryStream();
            MemoryStream encPduPt = new MemoryStream();
            MemoryStream encPduOctetsPt = new MemoryStream();
            MemoryStream encGlobalDataPt = new MemoryStream();
            MemoryStream tmpPt = new MemoryStream();
            MemoryStream tmpPt2 = new MemoryStream();
            MemoryStream tmpPt3 = new MemoryStream();
            MemoryStream tmpPt4 = new MemoryStream();

            int PduLen = 0;

            // Encode each oid to find its length, then insert it into a sequence
            for (i = 0; i < snmp.GetOidMessCount(); i++)
            {
                // Each binding is encoded twice: into encOidPt only to get encOidLen, then into
                // tmpPt behind a SEQUENCE tag and that length. The two switches must treat every
                // type alike, or the length would not match the value written.
                OidMess mess = snmp.GetOidMess(i);
                int encOidLen = 0;

                encOidLen += BerEncOid(encOidPt, mess.StrOid);
                if (encOidLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                byte messType = (byte)mess.MessType;
                switch (messType)
                {
                    case SnmpConstant.SMI_INT32:
                    case SnmpConstant.SMI_INT:
                    case SnmpConstant.SMI_COUNTER32:
                    case SnmpConstant.SMI_GAUGE32:
                    case SnmpConstant.SMI_UNSIGNED32:
                    case SnmpConstant.SMI_TIMETICKS:
                        encOidLen += BerEncInteger(encOidPt, mess.Integer, messType);
                        if (encOidLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OCTSTR:
                    case SnmpConstant.SMI_OPAQUE:
                    case SnmpConstant.SMI_BITSSTR:
                    case SnmpConstant.SMI_IPADDR:
                        encOidLen += BerEncString(encOidPt, mess.Str, messType);
                        if (encOidLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;

                        break;
                    case SnmpConstant.SMI_OBJID:
                        j = BerEncOid(encOidPt, mess.StrDoid);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        encOidLen += j;
                        break;
                    case SnmpConstant.SMI_NULLOBJ:
                        encOidLen += BerEncNull(encOidPt);
                        if (encOidLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_SEQUENCE:
                        break;
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHOBJ:
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHINS:
                    case SnmpConstant.SMI_ENDOFMIBVIEW:
                        encOidLen += BerEncException(encOidPt, messType);
                        if (encOidLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    default:
                        break;
                }
                // encOidLen comes from return values, so this stream's content is dropped and a
                // fresh one taken.
                encOidPt.Close();
                encOidPt = new MemoryStream();

                // add length
                mess4_len += BerEncTag(tmpPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
                if (mess4_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                mess4_len += BerEncLen(tmpPt, encOidLen);
                if (mess4_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                // add oit
                mess4_len += BerEncOid(tmpPt, mess.StrOid);
                if (mess4_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;

                messType = (byte)mess.MessType;
                switch (messType)
                {
                    case SnmpConstant.SMI_SEQUENCE:
                        break;
                    case SnmpConstant.SMI_INT32:
                    case SnmpConstant.SMI_INT:
                    case SnmpConstant.SMI_COUNTER32:
                    case SnmpConstant.SMI_GAUGE32:
                    case SnmpConstant.SMI_UNSIGNED32:
                    case SnmpConstant.SMI_TIMETICKS:
                        mess4_len += BerEncInteger(tmpPt, mess.Integer, messType);
                        if (mess4_len == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OCTSTR:
                    case SnmpConstant.SMI_OPAQUE:
                    case SnmpConstant.SMI_BITSSTR:
                    case SnmpConstant.SMI_IPADDR:
                        mess4_len += BerEncString(tmpPt, mess.Str, messType);
                        if (mess4_len == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OBJID:
                        mess4_len += BerEncOid(tmpPt, mess.StrDoid);
                        if (mess4_len == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_NULLOBJ:
                        mess4_len += BerEncNull(tmpPt);
                        if (mess4_len == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHOBJ:
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHINS:
                    case SnmpConstant.SMI_ENDOFMIBVIEW:
                        mess4_len += BerEncException(tmpPt, messType);
                        if (mess4_len == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    default:
                        break;
                }
            }

            //
            // Create pdu from RequestId to End of Message
            //
            PduLen += BerEncTag(encPduPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (PduLen == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            PduLen += BerEncLen(encPduPt, (int)tmpPt.Length);
            if (PduLen == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // encPduPt now holds the bindings list: SEQUENCE tag, the length of all binding bytes,
            // then those bytes.
            encPduPt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);

            tmpPt.Close();
            tmpPt = new MemoryStream();

            // 
            // Create the rest of the PDU
            //
            PduLen += BerEncInteger(tmpPt, snmp.RequestId, SnmpConstant.SNMP_SYNTAX_INT);
            if (PduLen == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            
            // If this is bulk
            if (snmp.Operation == SnmpConstant.SNMP_PDU_BULK)
            {
                // Bulk requests carry non-repeaters and max-repetitions in the error status and
                // index slots.
                PduLen += BerEncInteger(tmpPt, snmp.NonRepeaters, SnmpConstant.SNMP_SYNTAX_INT);
                if (PduLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                PduLen += BerEncInteger(tmpPt, snmp.MaxRepetitions, SnmpConstant.SNMP_SYNTAX_INT);
                if (PduLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            else
            {
                PduLen += BerEncInteger(tmpPt, snmp.ErrSts, SnmpConstant.SNMP_SYNTAX_INT);
                if (PduLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                PduLen += BerEncInteger(tmpPt, snmp.ErrIdx, SnmpConstant.SNMP_SYNTAX_INT);
                if (PduLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }

            // The PDU header goes into pduHeaderPt. Its length
            // covers the integers in tmpPt plus the bindings list in encPduPt.
            mess2_len += BerEncTag(pduHeaderPt, (byte)(SnmpConstant.SNMP_CONTEXT | snmp.Operation));
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess2_len += BerEncLen(pduHeaderPt, (int)tmpPt.Length + (int)encPduPt.Length);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            // Only the integers are copied here. The bindings list in encPduPt follows this header
            // when the scoped PDU is assembled, completing the PDU whose length was just written.
            pduHeaderPt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);

            // Clear temp memory stream
            tmpPt.Close();
            tmpPt = new MemoryStream();

            // Context engine id and context name lead the scoped PDU, ahead of the PDU itself.
            mess2_len += BerEncString(tmpPt, snmp.V3ContextEngineId, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess2_len += BerEncString(tmpPt, snmp.V3ContextName, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess3_len = BerEncTag(scopedPduPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess3_len += BerEncLen(scopedPduPt, (int)tmpPt.Length + (int)pduHeaderPt.Length + (int)encPduPt.Length);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            
            // Order matters: context fields, then the PDU header with its integers, then the
            // bindings list.
            scopedPduPt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            scopedPduPt.Write(pduHeaderPt.ToArray(), 0, (int)pduHeaderPt.Length);
            scopedPduPt.Write(encPduPt.ToArray(), 0, (int)encPduPt.Length);

            // Clear temp memory stream
            tmpPt.Close();
            tmpPt = new MemoryStream();

            // Encrypt the scoped pdu when privacy is requested
            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                // The whole scopedPduPt, tag and length included, is encrypted into tmpPt2. The
                // return value is ignored and the octet string's length is read from tmpPt2.
                // scopedPduPt itself stays intact; it is what goes out when privacy is off.
                encrypt_scoped_pdu(scopedPduPt, tmpPt2, snmp);
                mess3_len = BerEncTag(encPduOctetsPt, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (mess3_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                mess3_len += BerEncLen(encPduOctetsPt, (int)tmpPt2.Length);
                if (mess3_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                encPduOctetsPt.Write(tmpPt2.ToArray(), 0, (int)tmpPt2.Length);
                tmpPt2.Close();
            }
            // First security parameters block, used only for the MAC. Its auth field is the
            // 12-byte zero authPlaceholder when authentication is requested, or an empty
            // string otherwise.
            mess1_len += BerEncString(tmpPt, snmp.V3AuthEngineId, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncInteger(tmpPt, snmp.V3AuthEngineBoots, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncInteger(tmpPt, snmp.V3AuthEngineTime, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncString(tmpPt, snmp.V3UserName, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_AUTH) != 0)
            {
                mess1_len += BerEncString(tmpPt, authPlaceholder, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (mess1_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            else
            {
                byte[] emptyVals = new byte[0];
                mess1_len += BerEncString(tmpPt, emptyVals, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (mess1_len == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            
            mess1_len += BerEncString(tmpPt, snmp.V3PrivacyParameters, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            // The security fields are wrapped as a SEQUENCE in tmpPt4 and then as an OCTET STRING
            // in tmpPt3. tmpPt3 keeps this placeholder version through the MAC step until it is
            // rebuilt near the end.
            mess2_len = BerEncTag(tmpPt4, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess2_len += BerEncLen(tmpPt4, (int)tmpPt.Length);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            tmpPt4.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt.Close();
            tmpPt = new MemoryStream();

            mess3_len = BerEncTag(tmpPt3, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess3_len += BerEncLen(tmpPt3, (int)tmpPt4.Length);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            tmpPt3.Write(tmpPt4.ToArray(), 0, (int)tmpPt4.Length);
            tmpPt4.Close();

            // Global data is message id, maximum size, flags and security model. The message id is
            // encoded as is; unlike BerEncodev3_report, this method does not advance it.
            mess1_len += BerEncInteger(tmpPt, snmp.V3GlobalDataMsgid, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncInteger(tmpPt, snmp.V3GlobalDataMaxSize, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // The caller's flag byte goes out unchanged, the same byte that chose encryption and
            // the auth field above.
            msgFlags[0] = snmp.V3GlobalDataMsgFlag;
            mess1_len += BerEncString(tmpPt, msgFlags, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess1_len += BerEncInteger(tmpPt, snmp.V3GlobalDataSecurityModel, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess2_len += BerEncTag(encGlobalDataPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess2_len += BerEncLen(encGlobalDataPt, (int)tmpPt.Length);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            encGlobalDataPt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt.Close();
            tmpPt = new MemoryStream();

            // The version comes first inside the outer SEQUENCE, so it is encoded alone into the
            // fresh tmpPt and written ahead of the global data.
            mess1_len += BerEncInteger(tmpPt, snmp.Ver, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            // j is the outer content length: version, global data, security octet string, and
            // either the cipher-text octet string or the plain scoped PDU.
            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                j = (int)(tmpPt.Length + encGlobalDataPt.Length + tmpPt3.Length + encPduOctetsPt.Length);
            }
            else
            {
                j = (int)(tmpPt.Length + encGlobalDataPt.Length + 
                    tmpPt3.Length + scopedPduPt.Length);
            }
            // encOidPt, left empty after the loop, now receives the full message with the
            // placeholder auth field; those bytes are the MAC input.
            mess2_len = BerEncTag(encOidPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess2_len += BerEncLen(encOidPt, j);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            encOidPt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt.Close();
            tmpPt = new MemoryStream();

            encOidPt.Write(encGlobalDataPt.ToArray(), 0, (int)encGlobalDataPt.Length);
            encOidPt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                encOidPt.Write(encPduOctetsPt.ToArray(), 0, (int)encPduOctetsPt.Length);
            }
            else
            {
                encOidPt.Write(scopedPduPt.ToArray(), 0, (int)scopedPduPt.Length);
            }
            // GenerateHmac receives the flags, snmp.V3AuthProto, the message bytes and snmp. The
            // rebuilt security block below reads snmp.V3AuthParameters where the placeholder stood
            // and encodes every other field as before.
            V3Util.GenerateHmac(snmp.V3GlobalDataMsgFlag,snmp.V3AuthProto, encOidPt.ToArray(),snmp);

            encOidPt.Close();

            // The version is encoded again because the earlier tmpPt was closed after being copied
            // into the MAC input.
            mess2_len += BerEncInteger(tmpPt, snmp.Ver, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                // tmpPt3 still holds the first security block here, since it is rebuilt only
                // below. So the outer length is right only when V3AuthParameters encodes to the
                // same size as the field it replaces: 12 bytes with authentication, empty without.
                j = (int)(tmpPt.Length + encGlobalDataPt.Length + tmpPt3.Length + encPduOctetsPt.Length);
            }
            else
            {
                j = (int)(tmpPt.Length + encGlobalDataPt.Length + tmpPt3.Length + scopedPduPt.Length);
            }
            mess1_len = BerEncTag(encpt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess1_len += BerEncLen(encpt, j);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            encpt.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt.Close();
            tmpPt = new MemoryStream();

            // Global data is written unchanged from before the MAC step.
            encpt.Write(encGlobalDataPt.ToArray(), 0, (int)encGlobalDataPt.Length);
            // Write out the auth and privacy field, set pointer to tmp3 and tmp4 to 0
            tmpPt4 = new MemoryStream();
            tmpPt3.Close();
            tmpPt3 = new MemoryStream();

            // The six fields come in the same order as in the first block; only the fifth, now
            // V3AuthParameters, differs.
            mess1_len += BerEncString(tmpPt, snmp.V3AuthEngineId, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncInteger(tmpPt, snmp.V3AuthEngineBoots, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncInteger(tmpPt, snmp.V3AuthEngineTime, SnmpConstant.SNMP_SYNTAX_INT);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncString(tmpPt, snmp.V3UserName, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncString(tmpPt, snmp.V3AuthParameters, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess1_len += BerEncString(tmpPt, snmp.V3PrivacyParameters, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess1_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess2_len = BerEncTag(tmpPt4, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            mess2_len += BerEncLen(tmpPt4, (int)tmpPt.Length);
            if (mess2_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            tmpPt4.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt.Close();

            mess3_len = BerEncTag(tmpPt3, SnmpConstant.SNMP_SYNTAX_OCTETS);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            mess3_len += BerEncLen(tmpPt3, (int)tmpPt4.Length);
            if (mess3_len == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            tmpPt3.Write(tmpPt4.ToArray(), 0, (int)tmpPt4.Length);
            tmpPt4.Close();

            // The rebuilt security block goes out, then the cipher-text octet string or the plain
            // scoped PDU, chosen by the same flag test as j.
            encpt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);

            if ((snmp.V3GlobalDataMsgFlag & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
            {
                encpt.Write(encPduOctetsPt.ToArray(), 0, (int)encPduOctetsPt.Length);
            }
            else
            {
                encpt.Write(scopedPduPt.ToArray(), 0, (int)scopedPduPt.Length);
            }

            return 0;
        }
        /// <summary>
        /// Encrypts the encoded scoped PDU into encPdu and returns the bytes written. For
        /// SNMP_PRIV_NONE, SNMP_PRIV_ERR or any protocol other than DES and AES-128, nothing is
        /// written and 0 is returned, so a message with the privacy flag set then carries an empty
        /// OCTET STRING. Keys come from V3Util.UsmGetKey with KeySelectorPrivacy into a 32-byte
        /// buffer, and the IV from V3Util.GenerateIv; both are passed snmp.
        /// </summary>
        private static int encrypt_scoped_pdu(MemoryStream unencPdu, MemoryStream encPdu, SnmpBase snmp)
        {
            byte[] Iv;
            byte[] tmp;
            byte[] plainPdu = unencPdu.ToArray();
            int encPduLen = 0;

            if (snmp.V3PrivacyProto == SnmpConstant.SNMP_PRIV_NONE || snmp.V3PrivacyProto == SnmpConstant.SNMP_PRIV_ERR)
            {
                return encPduLen;
            }

            // DES encrypt
            if (snmp.V3PrivacyProto == SnmpConstant.SNMP_PRIV_DES)
            {
                // DES uses an 8-byte IV and the first 8 key bytes. DESCryptoServiceProvider
                // defaults to CBC with PKCS7 padding, so the cipher text is padded up to the next
                // multiple of 8 and always grows: 45 bytes become 48, and 48 become 56.
                Iv = new byte[8];
                V3Util.GenerateIv(ref Iv,snmp);
                byte[] des_key = new byte[8];
                tmp = new byte[32];
                V3Util.UsmGetKey(ref tmp, V3Util.KeySelectorPrivacy, snmp);
                Buffer.BlockCopy(tmp, 0, des_key, 0, 8);

                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = des_key;
                des.IV = Iv;

                using (ICryptoTransform encryptor = des.CreateEncryptor())
                {
                    byte[] cipherText = encryptor.TransformFinalBlock(plainPdu, 0, plainPdu.Length);
                    encPdu.Write(cipherText, 0, cipherText.Length);
                    encPduLen = cipherText.Length;
                }

            } 
            else if (snmp.V3PrivacyProto == SnmpConstant.SNMP_PRIV_AES_128)
            {
                // AES encrypt
                Iv = new byte[16];
                V3Util.GenerateIv(ref Iv, snmp); // Generate CBC Iv
                tmp = new byte[32];
                V3Util.UsmGetKey(ref tmp, V3Util.KeySelectorPrivacy, snmp);
                // AES-128 uses the first 16 bytes of the 32-byte key buffer.
                byte[] aesPrivKey = new byte[16];
                Buffer.BlockCopy(tmp, 0, aesPrivKey, 0, 16);

                RijndaelManaged aes = new RijndaelManaged();
                aes.IV = Iv;
                aes.Key = aesPrivKey;
                // In CFB each cipher byte depends only on the plain bytes up to it, so the padded
                // tail added by TransformFinalBlock can be cut off below.
                aes.Mode = CipherMode.CFB;

                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipherText = encryptor.TransformFinalBlock(plainPdu, 0, plainPdu.Length);
                    // Only plainPdu.Length bytes are kept, so the encrypted scoped PDU is exactly
                    // as long as the plain one: 45 bytes in, 45 out.
                    encPdu.Write(cipherText, 0, plainPdu.Length);
                    encPduLen = plainPdu.Length;
                }
            }
            return encPduLen;
        }
        /// <summary>
        /// Builds a fixed SNMPv3 message from a few fields of snmp: request id, error status and
        /// index, user name, context name, maximum size, security model and version. Everything
        /// else is blank: empty engine ids, boots and time of 0, empty authentication and privacy
        /// fields, and no bindings. The flags are always SNMP_MSG_FLAGS_REPORTABLE_WITHOUT_PRIVACY,
        /// no encryption or MAC step runs, and snmp.V3GlobalDataMsgid is advanced by one. Returns
        /// 0.
        /// </summary>
        public static int BerEncodev3_report(SnmpBase snmp,MemoryStream encpt)
        {
            byte[] msgFlags = new byte[1];
            byte[] empty = new byte[0];
            MemoryStream encGlobalDataPt = new MemoryStream();
            MemoryStream encSecurityParamSeqOctetPt = new MemoryStream();
            MemoryStream encSecurityParamSeqPt = new MemoryStream();
            MemoryStream tmpPt = new MemoryStream();
            MemoryStream tmpPt2 = new MemoryStream();
            MemoryStream tmpPt3 = new MemoryStream();
            MemoryStream tmpPt5 = new MemoryStream();

            // Create the PDU
            if (BerEncTag(tmpPt2, SnmpConstant.SNMP_SYNTAX_SEQUENCE) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            // tmpPt2 is an empty bindings list: SEQUENCE tag and zero length, two bytes.
            if (BerEncLen(tmpPt2, 0) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            // Error status and index are always written, whatever Operation is; there is no bulk
            // case here.
            if (BerEncInteger(tmpPt3, snmp.RequestId, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (BerEncInteger(tmpPt3, snmp.ErrSts, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (BerEncInteger(tmpPt3, snmp.ErrIdx, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (BerEncTag(tmpPt, (byte)(SnmpConstant.SNMP_CONTEXT | snmp.Operation)) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            
            // The PDU length covers these integers and the two-byte empty list, which is placed
            // after tmpPt when the scoped PDU is assembled.
            if (BerEncLen(tmpPt, (int)tmpPt3.Length+(int)tmpPt2.Length) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            tmpPt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            tmpPt3.Close();
            tmpPt3 = new MemoryStream();

            // The scoped PDU starts with an empty context engine id, then snmp's context name.
            if (BerEncString(tmpPt3, empty, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncString(tmpPt3, snmp.V3ContextName, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (BerEncTag(tmpPt5, SnmpConstant.SNMP_SYNTAX_SEQUENCE) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncLen(tmpPt5, (int)tmpPt3.Length + (int)tmpPt.Length+(int)tmpPt2.Length) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // Same order as BerEncodeV3: context fields, then the PDU header with integers, then
            // the bindings list.
            tmpPt5.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            tmpPt5.Write(tmpPt.ToArray(), 0, (int)tmpPt.Length);
            tmpPt5.Write(tmpPt2.ToArray(), 0, (int)tmpPt2.Length);
            tmpPt3.Close();
            tmpPt3 = new MemoryStream();

            // Security parameters
            if (BerEncString(tmpPt3, empty, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // Engine boots and time both go out as 0.
            if (BerEncInteger(tmpPt3, 0, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncInteger(tmpPt3, 0, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncString(tmpPt3, snmp.V3UserName, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncString(tmpPt3, empty, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncString(tmpPt3, empty, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (BerEncTag(encSecurityParamSeqPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncLen(encSecurityParamSeqPt, (int)tmpPt3.Length) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            encSecurityParamSeqPt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            tmpPt3.Close();
            tmpPt3 = new MemoryStream();

            // As in BerEncodeV3, the security SEQUENCE is carried inside an OCTET STRING.
            if (BerEncTag(encSecurityParamSeqOctetPt, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncLen(encSecurityParamSeqOctetPt, (int)encSecurityParamSeqPt.Length) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            encSecurityParamSeqOctetPt.Write(encSecurityParamSeqPt.ToArray(), 0, (int)encSecurityParamSeqPt.Length);
            encSecurityParamSeqPt.Close();

            // Control Information
            if (BerEncInteger(tmpPt3, snmp.V3GlobalDataMsgid++, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // The message id above is post-incremented: the current value is sent and snmp keeps
            // the next one.
            if (BerEncInteger(tmpPt3, snmp.V3GlobalDataMaxSize, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            msgFlags[0] = SnmpConstant.SNMP_MSG_FLAGS_REPORTABLE_WITHOUT_PRIVACY;
            if (BerEncString(tmpPt3, msgFlags, SnmpConstant.SNMP_SYNTAX_OCTETS) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncInteger(tmpPt3, snmp.V3GlobalDataSecurityModel, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncTag(encGlobalDataPt, SnmpConstant.SNMP_SYNTAX_SEQUENCE) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncLen(encGlobalDataPt, (int)tmpPt3.Length) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            encGlobalDataPt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            tmpPt3.Close();
            tmpPt3 = new MemoryStream();
            if (BerEncInteger(tmpPt3, snmp.Ver, SnmpConstant.SNMP_SYNTAX_INT) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // The outer length covers version, global data, security octet string and scoped PDU,
            // which are written in that order after the tag and length.
            int tempLength = (int)(tmpPt3.Length + encGlobalDataPt.Length + encSecurityParamSeqOctetPt.Length + tmpPt5.Length);
            if (BerEncTag(encpt, SnmpConstant.SNMP_SYNTAX_SEQUENCE) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (BerEncLen(encpt, tempLength) == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            encpt.Write(tmpPt3.ToArray(), 0, (int)tmpPt3.Length);
            tmpPt3.Close();

            encpt.Write(encGlobalDataPt.ToArray(), 0, (int)encGlobalDataPt.Length);

            encpt.Write(encSecurityParamSeqOctetPt.ToArray(), 0, (int)encSecurityParamSeqOctetPt.Length);

            encpt.Write(tmpPt5.ToArray(), 0, (int)tmpPt5.Length);

            return 0;
        }
    }
}
