/*
 * Parses a BER-encoded SNMP v1/v2c message from a byte array and stores its fields on an SnmpBase
 * object, or, when an AsyncOidData is passed, the error fields and bindings on that instead.
 * BerDecode walks the fixed header (sequence, version, community, PDU type, request ID, error
 * status and index), hands version 3 packets to OidDecodeV3, and then calls GetInstance to read
 * the variable bindings until the stream ends. Each field is read by a tag reader, a length reader
 * and a value reader that all advance the shared MemoryStream position, so they must be called in
 * that order. Failures return DecodeTypes.ErrDecode, and exceptions from reading past the buffer
 * are caught in BerDecode.
 */
using System;
using System.IO;
using System.Text;

namespace Library.Network.Snmp
{
    /// <summary>
    /// The readers are protected so that OidDecodeV3 can reuse them for the version 3 layout.
    /// </summary>
    internal class OidDecode
    {
        // Decode Type
        protected static int BerDecTag(MemoryStream pt, out byte tag)
        {
            // Reads one identifier byte at the stream position; a byte whose low five bits are all
            // set starts a multi-byte tag, which this decoder rejects. Reading at the end of the
            // buffer throws rather than returning an error.
            var ptarray = pt.ToArray();
            if ((0x1F & ptarray[pt.Position]) == 0x1F)
            {
                tag = 0;
                return DecodeTypes.ErrDecode;
            }
            tag = ptarray[pt.Position];
            pt.Position = pt.Position + 1;
            return DecodeTypes.OK;
        }

        // Decode Length
        protected static int BerDecLen(MemoryStream pt, out ushort len)
        {
            var ptarray = pt.ToArray();
            len = 0;

            // In short form, a first byte below 0x80 is the length itself. In long form, 0x81 or
            // 0x82 means one or two big-endian length bytes follow, so 0x82 0x01 0x2C gives 300;
            // 0x80 and longer forms are rejected, so a length never exceeds 65535.
            byte num = ptarray[pt.Position];
            if (num >= 0x80)
            {
                num &= 0x7F;
                if (2 < num)
                    return DecodeTypes.ErrDecode;

                switch (num)
                {
                    case 1:
                        len = ptarray[pt.Position + 1];
                        pt.Position = pt.Position + 2;
                        break;
                    case 2:
                        len = (ushort)((ptarray[pt.Position + 1] << 8) + ptarray[pt.Position + 2]);
                        pt.Position = pt.Position + 3;
                        break;
                    default:
                        return DecodeTypes.ErrDecode;
                }
            }
            else
            {
                pt.Position = pt.Position + 1;
                len = num;
            }

            return DecodeTypes.OK;
        }

        // Decode OID
        private static int BerDecOid(MemoryStream pt, out string oid, ushort len)
        {
            var ptarray = pt.ToArray();

            // A zero-length OID yields an empty string and leaves the position where it is.
            if (0 == len)
            {
                oid = string.Empty;
                return DecodeTypes.OK;
            }

            ushort j = 0;
            // The first byte packs the first two arcs as 40 * X + Y, so 0x2B gives "1.3".
            byte data = ptarray[pt.Position];
            // decode first part
            var first = (byte)(data / 40);
            oid = first.ToString();
            oid = oid + ".";
            oid = oid + (data - first * 40);

            ulong dec = 0;

            // Later arcs are base-128, and a set high bit marks a continuation byte. dec
            // accumulates until a byte without that bit ends the arc, so 0x81 0x00 gives 1 * 128
            // and then + 0 = 128.
            for (j = 1; j < len; j++)
            {
                data = ptarray[pt.Position + j];
                var e = (data & 0x80);
                if (e != 0)
                {
                    if (0 == dec)
                    {
                        dec += ((ulong)data & 0x7F);
                        dec *= 128;
                    }
                    else
                    {
                        dec *= 128;
                        dec += (((ulong)data & 0x7F) * 128);
                    }
                }
                else
                {
                    dec += data;
                    oid = oid + ".";
                    oid = oid + dec;
                    dec = 0;
                }
            }
            // Bytes are read by offset from the start position, so the position moves only once,
            // past all len bytes.
            pt.Position = pt.Position + len;
            return DecodeTypes.OK;
        }

        // decode OCTET STRING
        protected static int BerDecString(MemoryStream pt, ref OctStr octstr, ushort len)
        {
            var ptarray = pt.ToArray();

            // An empty string still resets both the buffer and the text, so nothing from an
            // earlier read stays in the OctStr.
            if (0 == len)
            {
                octstr.SetBuffer(0);
                octstr.SetStringWithoutBuffer(string.Empty);
                return DecodeTypes.OK;
            }

            octstr.SetBuffer(len);
            byte[] buffer = octstr.ToArray();
            // The bytes go into the fresh buffer that SetBuffer gave the OctStr and are also
            // turned into ASCII text; Encoding.ASCII maps bytes above 0x7F to '?'.
            Buffer.BlockCopy(ptarray, (int)pt.Position, buffer, 0, len);
            string tmpString = Encoding.ASCII.GetString(buffer);

            octstr.SetStringWithoutBuffer(tmpString.Substring(0, len));
            pt.Position = pt.Position + len;
            return DecodeTypes.OK;
        }

        // Decode UINT32

        protected static int BerDecInteger(MemoryStream pt, ref ulong integer, ushort len)
        {
            var ptarray = pt.ToArray();

            // Reads an unsigned big-endian value of up to four bytes with no sign extension, so
            // 0xFF gives 255. A length of zero leaves the caller's previous value in integer,
            // since it is passed by ref.
            if (len > 4)
            {
                return DecodeTypes.ErrDecode;
            }
            switch (len)
            {
                case 1:
                    integer = ptarray[pt.Position];
                    break;
                case 2:
                    integer = (uint)ptarray[pt.Position] << 8;
                    integer |= ptarray[pt.Position + 1];
                    break;
                case 3:
                    integer = (uint)ptarray[pt.Position] << 16;
                    integer |= (uint)ptarray[pt.Position + 1] << 8;
                    integer |= ptarray[pt.Position + 2];
                    break;
                case 4:
                    integer = (uint)ptarray[pt.Position] << 24;
                    integer |= (uint)ptarray[pt.Position + 1] << 16;
                    integer |= (uint)ptarray[pt.Position + 2] << 8;
                    integer |= ptarray[pt.Position + 3];
                    break;
                case 0:
                    break;
            }
            pt.Position = pt.Position + len;
            return DecodeTypes.OK;
        }

        // decode Int32
        private static int BerDecInteger2(MemoryStream pt, ref long integer, ushort len)
        {
            var ptarray = pt.ToArray();

            // Reads a signed value. For lengths 1 to 3, a set top bit fills the higher bytes only
            // up to bit 31, so a single 0xFF becomes 0xFFFFFFFF, which the callers' (int) cast
            // turns into -1.
            if (len > 9)
            {
                return DecodeTypes.ErrDecode;
            }
            switch (len)
            {
                case 1:
                    integer = ptarray[pt.Position];
                    if ((integer & 0x80) != 0)
                    {
                        const long tmp = 0xffffff00;
                        integer |= tmp;
                    }
                    break;
                case 2:
                    integer = (long)ptarray[pt.Position] << 8;
                    integer |= ptarray[pt.Position + 1];
                    if ((integer & 0x8000) != 0)
                    {
                        const long tmp = 0xffff0000;
                        integer |= tmp;
                    }
                    break;
                case 3:
                    integer = (long)ptarray[pt.Position] << 16;
                    integer |= (long)ptarray[pt.Position + 1] << 8;
                    integer |= ptarray[pt.Position + 2];
                    if ((integer & 0x800000) != 0)
                    {
                        const long tmp = 0xff000000;
                        integer |= tmp;
                    }
                    break;
                case 4:
                    integer = (long)ptarray[pt.Position] << 24;
                    integer |= (long)ptarray[pt.Position + 1] << 16;
                    integer |= (long)ptarray[pt.Position + 2] << 8;
                    integer |= ptarray[pt.Position + 3];
                    break;
                // For five bytes the first byte is skipped, which drops the leading 0x00 that BER
                // puts before a value whose top bit is set; 00 FF FF FF FF gives 0xFFFFFFFF.
                case 5:
                    integer = (long)ptarray[pt.Position + 1] << 24;
                    integer |= (long)ptarray[pt.Position + 2] << 16;
                    integer |= (long)ptarray[pt.Position + 3] << 8;
                    integer |= ptarray[pt.Position + 4];
                    break;
                // Six to nine bytes are shifted in whole; with nine bytes the first one is shifted
                // out of the 64-bit long.
                default:
                    integer = 0;
                    for (var i = 0; i < len; i++)
                        integer = (integer << 8) | ptarray[pt.Position + i];
                    break;
                case 0:
                    break;
            }
            pt.Position = pt.Position + len;
            return DecodeTypes.OK;
        }

        /// <summary>
        /// Entry point for a received packet: returns DecodeTypes.OK or ErrDecode and fills snmp,
        /// plus data when data is not null.
        /// </summary>
        public static int BerDecode(SnmpBase snmp, AsyncOidData data, byte[] packet)
        {
            var stream = new MemoryStream(packet);
            ulong integer = 0;

            byte tag = 0;
            ushort len;
            int messNum;
            // A non-null data selects the asynchronous path, where the error status, error index,
            // count and bindings go to data instead of snmp.
            bool isAsync = data != null;
            try
            {
                // 1) Decode SNMP Head
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                // The outer sequence length is read only to advance the position; the end of the
                // bindings is found at the end of the stream.
                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // 2) Decode Version

                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // integer is shared by every INTEGER field below, so a zero-length field would
                // carry over the previous field's value.
                if (BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                snmp.Ver = (int)integer;

                // Version 3 decoding restarts from byte zero of the packet in OidDecodeV3, which
                // has its own header layout.
                if (snmp.Ver == SnmpBase.Ver3) return OidDecodeV3.BerDecodeV3(snmp, data, packet);

                // 3) Decode Community

                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                var octstr = new OctStr();

                if (BerDecString(stream, ref octstr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // 4) Decode PDU type
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // PDU tags are context-specific constructed tags, and the low five bits give the
                // operation, so 0xA2 gives 2.
                snmp.RcvOperation = tag & 0x1F;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // The community was decoded before the PDU tag because the operation decides where
                // it is stored: SET uses the write community and every other operation the read
                // one.
                if (SnmpTypes.SET == snmp.RcvOperation)
                    snmp.RcvWriteCommunity.SetString(octstr.GetString());
                else
                    snmp.RcvReadCommunity.SetString(octstr.GetString());

                // 5) RequestID
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                snmp.RcvRequestId = (int)integer;

                // 6)Deocode Error
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // For a GetBulk request, the error-status and error-index slots hold non-repeaters
                // and max-repetitions instead.
                if (snmp.RcvOperation == SnmpTypes.GETBULKREQUEST)
                    snmp.RcvNonRepeaters = (int)integer;
                else
                {
                    if (isAsync)
                        data.ErrSts = (int)integer;
                    else
                        snmp.ErrSts = (int)integer;
                    // Error status 1 is recorded first and then ends decoding with ErrDecode,
                    // before any bindings are read.
                    if (1 == (int)integer)
                        return DecodeTypes.ErrDecode;
                }

                //7) Deocode Error-Index
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (snmp.RcvOperation == SnmpTypes.GETBULKREQUEST)
                    snmp.RcvMaxRepetitions = (int)integer;
                else
                    if (isAsync)
                        data.ErrIdx = (int)integer;
                    else
                        snmp.ErrIdx = (int)integer;

                //8)Decode OidMess
                if (BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // GetInstance consumes the rest of the stream as bindings; it also writes the
                // count itself, and the code below writes it again.
                messNum = GetInstance(snmp, data, stream);

                if (messNum == -1)
                {
                    return DecodeTypes.ErrDecode;
                }
                if (isAsync)
                    data.MessNum = messNum;
                else
                    snmp.RetMessNum = messNum;
            }
            catch (Exception)
            {
                // Reads past the end of a truncated packet and parse errors throw, and they end
                // here as ErrDecode.
                return DecodeTypes.ErrDecode;
            }
            return DecodeTypes.OK;
        }

        // Get Instance
        protected static int GetInstance(SnmpBase snmp, AsyncOidData data, MemoryStream st)
        {
            // Reads variable bindings, each a sequence of an OID and a typed value, until the
            // stream position reaches its length. It returns the number read, or
            // DecodeTypes.ErrDecode at the first malformed binding.
            long sint = 0;
            int n;
            var isAsync = data != null;

            // For a RESPONSE, the n-th binding fills the n-th entry already held by snmp, so that
            // list must have at least as many entries as the response has bindings. Otherwise each
            // binding gets a fresh OidMess.
            var lstOidMess = snmp.RcvOperation == SnmpTypes.RESPONSE ? snmp.GetOidMessAll() : null;

            for (n = 0; st.Position < st.Length; n++)
            {
                var oidData = new OidData();
                var oidMess = lstOidMess == null ? new OidMess() : lstOidMess[n];
                byte tag;
                ushort len2;

                if (BerDecTag(st, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (BerDecLen(st, out len2) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (BerDecTag(st, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != NetworkTypeCode.ObjectIdentifier)
                    return DecodeTypes.ErrDecode;


                if (BerDecLen(st, out len2) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                string oid;
                if (BerDecOid(st, out oid, len2) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // Asynchronous results go into a new OidData, whose Oid setter parses the dotted
                // text, so an empty OID throws and fails the packet. Synchronous results go into
                // the OidMess.
                if (isAsync)
                    oidData.Oid = oid;
                else
                    oidMess.StrRetOid = oid;

                if (BerDecTag(st, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (isAsync)
                    oidData.MessType = tag;
                else
                    oidMess.RetMessType = tag;

                if (BerDecLen(st, out len2) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // Tags not listed below add nothing and leave their value bytes unread, so the
                // next loop pass starts at those bytes.
                switch (tag)
                {
                    case 1:
                    case SnmpConstant.SMI_INT:
                    case NetworkTypeCode.Counter32:
                    case NetworkTypeCode.Gauge32:
                    case NetworkTypeCode.TimeTicks:
                    case (int)DataTypes.COUNTER64:
                        // Tag 1 and the integer-like types share the signed reader, and the (int)
                        // cast keeps only the low 32 bits, including for a Counter64.
                        if (BerDecInteger2(st, ref sint, len2) != DecodeTypes.OK)
                            return DecodeTypes.ErrDecode;
                        if (isAsync)
                        {
                            oidData.Integer = (int)sint;
                            data.Add(oidData);
                        }
                        else
                        {
                            oidMess.RetInteger = (int)sint;
                            snmp.SetOidMessDirect(oidMess);
                        }
                        break;
                    case NetworkTypeCode.OctetString:
                    case SnmpConstant.SMI_IPADDR:
                    case NetworkTypeCode.Opaque:
                        // The string is always decoded into the OidMess's Retstr. On the
                        // asynchronous path its size, text and bytes are then copied to the
                        // OidData, with Integer holding the byte count.
                        if (BerDecString(st, ref oidMess.Retstr, len2) != DecodeTypes.OK)
                            return DecodeTypes.ErrDecode;
                        if (isAsync)
                        {
                            oidData.Integer = oidMess.Retstr.GetSize();
                            oidData.Ostring = oidMess.Retstr.GetString();
                            oidData.OstringByte = oidMess.Retstr.ToArray();
                            data.Add(oidData);
                        }
                        else
                            snmp.SetOidMessDirect(oidMess);
                        break;
                    case NetworkTypeCode.ObjectIdentifier:
                        if (BerDecOid(st, out oid, len2) != DecodeTypes.OK)
                            return DecodeTypes.ErrDecode;
                        if (isAsync)
                        {
                            oidData.Ostring = oid;
                            oidData.Integer = oidData.Ostring.Length;
                            data.Add(oidData);
                        }
                        else
                        {
                            // Unlike the integer and string cases, OID values, Null and the
                            // exception tags are passed to SetOidMessDirect only when no response
                            // list is being filled.
                            oidMess.StrRetDoid = oid;
                            if (lstOidMess == null)
                                snmp.SetOidMessDirect(oidMess);
                        }
                        break;
                    case NetworkTypeCode.Null:
                        if (isAsync)
                            data.Add(oidData);
                        else
                            if (lstOidMess == null)
                                snmp.SetOidMessDirect(oidMess);
                        break;
                    // noSuchObject, noSuchInstance and endOfMibView carry no value, so the OidData
                    // keeps Integer at int.MinValue.
                    case NetworkTypeCode.SnmpNoSuchObject:
                    case NetworkTypeCode.SnmpNoSuchInstance:
                    case NetworkTypeCode.SnmpEndOfMibView:
                        if (isAsync)
                            data.Add(oidData);
                        else
                            if (lstOidMess == null)
                                snmp.SetOidMessDirect(oidMess);
                        break;
                }
            }
            // n counts every binding read, including those with unlisted tags that added nothing.
            if (isAsync)
                data.MessNum = n;
            else
                snmp.RetMessNum = n;
            return n;
        }
    }
}
