/*
 * Encodes community-based SNMP messages in BER. The static helpers each write one tag-length-value
 * element to a MemoryStream and return its byte count, and BerEncode uses them to build a whole
 * message from an SnmpBase. Every length must be written before the content it covers. So
 * BerEncode first encodes all bindings into a scratch stream only to total their sizes, storing
 * each binding's size in its OidMess.MessLen. It then writes the real message to encpt from the
 * outside in. Of the helpers, only BerEncOid reports failure, returning -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;

namespace Library.Network.Snmp
{
    /// <summary>
    /// The protected static helpers are also called by OidEncodeV3; BerEncode is the only instance
    /// member.
    /// </summary>
    internal class OidEncode
    {
        /// <summary>
        /// Returns 1, the one tag byte, keeping the same byte-count contract as the other helpers.
        /// </summary>
        protected static int BerEncTag(MemoryStream pt, byte tag)
        {
            pt.WriteByte(tag);
            return 1;
        }
        /// <summary>
        /// A NULL value is the SMI_NULLOBJ tag and a zero length, two bytes with no content.
        /// </summary>
        protected static int BerEncNull(MemoryStream pt)
        {
            pt.WriteByte(SnmpConstant.SMI_NULLOBJ);
            pt.WriteByte(0);
            return 2;
        }
        
        /// <summary>
        /// Exception values share the NULL layout: the given tag byte, a zero length, and a count
        /// of 2.
        /// </summary>
        protected static int BerEncException(MemoryStream pt, byte id)
        {
            pt.WriteByte(id);
            pt.WriteByte(0);
            return 2;
        }

        /// <summary>
        /// Writes a definite BER length and returns 1 to 3, the bytes used. Below 128 the value is
        /// the single byte; otherwise 0x81 or 0x82 announces one or two following bytes, high byte
        /// first. So 100 gives 0x64, 200 gives 0x81 0xC8 and 300 gives 0x82 0x01 0x2C. The two-byte
        /// form carries only 16 bits, so lengths must stay below 65536.
        /// </summary>
        protected static int BerEncLen(MemoryStream pt, int len)
        {
            int retval;

            if (len < 128)
            {
                pt.WriteByte((byte)len);
                retval = 1;
            }
            else if (len < 256)
            {
                pt.WriteByte(0x81);
                pt.WriteByte((byte)len);
                retval = 2;
            }
            else
            {
                pt.WriteByte(0x82);
                pt.WriteByte((byte)(len >> 8));
                pt.WriteByte((byte)len);
                retval = 3;
            }

            return retval;
        }

        /// <summary>
        /// Encodes a dotted identifier such as 1.3.6.1.2.1.1.1.0 as tag, length and content and
        /// returns the total bytes written. A string with fewer than two parts returns -1 before pt
        /// is touched. A part that is empty or not a number, as in "1.3.", makes uint.Parse throw
        /// instead.
        /// </summary>
        protected static int BerEncOid(MemoryStream pt, String oid)
        {

            int i;
            MemoryStream content = new MemoryStream();

            String[] splitter;
            splitter = oid.Split('.');

            if (splitter.Length < 2) // _MinSubIdentifiers is 2
                return -1;

            pt.WriteByte(SnmpConstant.SMI_OBJID);
            // first lenth byte is set later, 
            // but we need the rest of the oid first
            content.WriteByte((byte)(uint.Parse(splitter[0]) * 40 + uint.Parse(splitter[1])));
            uint tmp;
            // Counts the first content byte, which packs the first two parts as first * 40 +
            // second, so 1.3 becomes 43 (0x2B).
            int tmpLen = 1;
            // Each later part goes out base 128, high group first, with bit 7 set on every byte
            // but the last. The masks below choose 1 to 5 bytes by which high bits are clear; for
            // example 200 = 1 * 128 + 72 becomes 0x81 0x48.
            for (i = 2; i < splitter.Length; i++)
            {
                tmp = uint.Parse(splitter[i]);
                if ((tmp & 0xffffff80) == 0)
                {
                    content.WriteByte((byte)tmp);
                    tmpLen += 1;
                    continue;
                }

                // Fits 14 bits: two bytes. The cast to byte keeps the low eight bits of each
                // shift, and OR-ing 0x80 leaves exactly one 7-bit group plus the continuation bit.
                if ((tmp & 0xffffc000) == 0)
                {
                    content.WriteByte((byte)(0x80 | (tmp >> 7)));
                    content.WriteByte((byte)(0x7f & tmp));
                    tmpLen += 2;
                    continue;
                }
                // Fits 21 bits: three bytes.
                if ((tmp & 0xffe00000) == 0)
                {
                    content.WriteByte((byte)(0x80 | (tmp >> (7 + 7))));
                    content.WriteByte((byte)(0x80 | (tmp >> 7)));
                    content.WriteByte((byte)(0x7f & tmp));
                    tmpLen += 3;
                    continue;
                }
                // Fits 28 bits: four bytes.
                if ((tmp & 0xf0000000) == 0)
                {
                    content.WriteByte((byte)(0x80 | (tmp >> (7 + 7 + 7))));
                    content.WriteByte((byte)(0x80 | (tmp >> (7 + 7))));
                    content.WriteByte((byte)(0x80 | (tmp >> 7)));
                    content.WriteByte((byte)(0x7f & tmp));
                    tmpLen += 4;
                    continue;
                }
                // With any of the top four bits in use, five bytes are needed, the first holding
                // those four bits, so 4294967295 becomes 0x8F 0xFF 0xFF 0xFF 0x7F.
                content.WriteByte((byte)(0x80 | (tmp >> (7 + 7 + 7 + 7))));
                content.WriteByte((byte)(0x80 | (tmp >> (7 + 7 + 7))));
                content.WriteByte((byte)(0x80 | (tmp >> (7 + 7))));
                content.WriteByte((byte)(0x80 | (tmp >> 7)));
                content.WriteByte((byte)(0x7f & tmp));
                tmpLen += 5;

            }
            // Now we write the length and copy the temporary buffer
            // back into our message buffer.
            if (tmpLen < 128)
            {
                // Tag, one length byte and content give tmpLen + 2. For 1.3.6.1.2.1.1.1.0 the
                // content is 0x2B and seven more bytes, so tmpLen is 8 and 10 is returned.
                pt.WriteByte((byte)tmpLen);
                pt.Write(content.ToArray(), 0, (int)content.Length);
                return tmpLen + 2;
            }
            else
            {
                // When the length is 128 or more, the long-form length takes 2 or 3 bytes. The
                // returned size counts the tag, the actual length bytes and the content.
                int lenLen = BerEncLen(pt, tmpLen);
                pt.Write(content.ToArray(), 0, (int)content.Length);
                return tmpLen + 1 + lenLen;
            }
        }

        /// <summary>
        /// Writes tag, length and content, and returns 1 plus the length bytes plus GetSize(). When
        /// GetSize() equals the string length, the content comes from GetString() encoded as ASCII;
        /// otherwise the first datalen bytes of ToArray() are written.
        /// </summary>
        protected static int BerEncString(MemoryStream pt, OctStr octstr, byte tag)
        {
            int datalen = octstr.GetSize();
            byte[] ptr = octstr.ToArray(); ;
            pt.WriteByte(tag);
            int written = 1 + BerEncLen(pt, datalen);
            if (datalen == octstr.GetStringLength())
            {
                pt.Write(System.Text.Encoding.ASCII.GetBytes(octstr.GetString()), 0, octstr.GetStringLength());
            }
            else
            {
                pt.Write(ptr, 0, datalen);
            }
            return written + datalen;
        }
        /// <summary>
        /// The byte-array form writes the whole array. An empty array gives the tag plus a zero
        /// length and returns 2, which is how the v3 encoders write empty fields.
        /// </summary>
        protected static int BerEncString(MemoryStream pt, byte[] octstr, byte tag)
        {
            int datalen = octstr.Length;
            byte[] ptr = octstr.ToArray();
            pt.WriteByte(tag);
            int written = 1 + BerEncLen(pt, datalen);
            if (datalen == octstr.Length)
            {
                pt.Write(octstr, 0, octstr.Length);
            }
            else
            {
                pt.Write(ptr, 0, datalen);
            }
            return written + datalen;
        }


        /// <summary>
        /// Writes a 32-bit signed value under the given tag as a big-endian two's-complement
        /// INTEGER, using the fewest bytes whose top bit still shows the right sign. The content is
        /// at most 4 bytes, so one length byte suffices and 3 to 6 bytes are returned.
        /// </summary>
        protected static int BerEncInteger(MemoryStream pt, int integer, byte tag)
        {
            pt.WriteByte(tag);
            int written = 1;
            // Since the integers are negative when the first bit is set,
            // we have to use less bytes to stay positive.
            if ((integer & 0x80000000) != 0)
            {
                // int & uint widens both to long with the int sign-extended, so for negative input
                // these masks see all high bits set. When the top 25 bits are all ones the value
                // is -128 to -1 and fits one byte; -1 becomes 0xFF.
                if ((integer & 0xffffff80) == 0xffffff80)
                {
                    // Makes a 1 byte integer
                    integer &= 0xff;
                    written += BerEncLen(pt, 1);
                    pt.WriteByte((byte)integer);
                    written += 1;
                }
                else if ((integer & 0xffff8000) == 0xffff8000) // Makes a 2 byte integer
                {
                    // Values from -32768 to -129 keep their low 16 bits, so -200 (0xFFFFFF38)
                    // becomes 0xFF 0x38.
                    integer &= 0xffff;
                    written += BerEncLen(pt, 2);
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 2;
                }
                else if ((integer & 0xff800000) == 0xff800000) // Makes a 3 byte integer
                {
                    // Values from -8388608 to -32769 keep their low three bytes.
                    integer &= 0xffffff;
                    written += BerEncLen(pt, 3);
                    pt.WriteByte((byte)(integer >> 16));
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 3;
                }
                else // Makes a 4 byte integer
                {
                    integer = (int)(integer & 0xffffffff);
                    written += BerEncLen(pt, 4);
                    pt.WriteByte((byte)(integer >> 24));
                    pt.WriteByte((byte)(integer >> 16));
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 4;
                }
            }
            else
            {
                // A positive value gets an extra byte once its leading bit would be set, so 127 is
                // 0x7F, 128 is 0x00 0x80 and 32768 is 0x00 0x80 0x00.
                if ((integer & 0xffffff80) == 0x0)
                {
                    // Makes a 1 byte integer
                    written += BerEncLen(pt, 1);
                    pt.WriteByte((byte)integer);
                    written += 1;
                }
                else if ((integer & 0xffff8000) == 0x0)
                {
                    // Makes a 2 byte integer
                    written += BerEncLen(pt, 2);
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 2;
                }
                else if ((integer & 0xff800000) == 0x0)
                {
                    // Makes a 3 byte integer
                    written += BerEncLen(pt, 3);
                    pt.WriteByte((byte)(integer >> 16));
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 3;
                }
                else // Makes a 4 byte integer
                {
                    written += BerEncLen(pt, 4);
                    pt.WriteByte((byte)(integer >> 24));
                    pt.WriteByte((byte)(integer >> 16));
                    pt.WriteByte((byte)(integer >> 8));
                    pt.WriteByte((byte)integer);
                    written += 4;
                }
            }
            return written;
        }
        /// <summary>
        /// Returns 0, or SNMP_CLASS_ERROR when a binding's name or identifier value has fewer than
        /// two parts; the measuring pass finds this before encpt is written. Example: a request for
        /// 1.3.6.1.2.1.1.1.0 with a NULL value, request id 1, zero error fields and community
        /// "public" gives a 12-byte binding and a 14-byte list. The PDU content is then 14 + 2 + 9
        /// = 25 and the outer content 8 + 25 + 1 + 4 = 38, so 40 bytes starting 0x30 0x26.
        /// </summary>
        public int BerEncode(SnmpBase snmp,MemoryStream encpt)
        {
            int i, j;
            byte msgType;
            // First, we iterate through the whole messageTosend
            // and find out the buffer size needed for the first 
            // encoding pass.
            MemoryStream tmp = new MemoryStream();
            int mess_len = 0;
            // we do not know the length of the packet yet, so start at 0.
            j = 0;
            // In the measuring pass each binding is encoded into tmp, whose bytes are never read
            // and which is disposed before output; only the returned counts matter.
            for (i = 0; i < snmp.GetOidMessCount(); i++)
            {
                OidMess mess = snmp.GetOidMess(i);
                int oidMessLen = 0;
                // Encode the oid
                oidMessLen += BerEncOid(tmp, mess.StrOid);

                if (oidMessLen == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;

                // encode value part
                msgType = (byte)mess.MessType;
                // The value cases here must match the writing switch below, since MessLen has to
                // equal the bytes that pass emits.
                switch (msgType)
                {
                    case SnmpConstant.SMI_INT32:
                    case SnmpConstant.SMI_INT:
                    case SnmpConstant.SMI_COUNTER32:
                    case SnmpConstant.SMI_GAUGE32:
                    case SnmpConstant.SMI_UNSIGNED32:
                    case SnmpConstant.SMI_TIMETICKS:
                        oidMessLen += BerEncInteger(tmp, mess.Integer, msgType);
                        if (oidMessLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OCTSTR:
                    case SnmpConstant.SMI_OPAQUE:
                    case SnmpConstant.SMI_BITSSTR:
                    case SnmpConstant.SMI_IPADDR:
                        oidMessLen += BerEncString(tmp, mess.Str, msgType);
                        if (oidMessLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;

                        break;
                    case SnmpConstant.SMI_OBJID:
                        j = BerEncOid(tmp, mess.StrDoid);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        oidMessLen += j;
                        break;
                    case SnmpConstant.SMI_NULLOBJ:
                        oidMessLen += BerEncNull(tmp);
                        if (oidMessLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    // Sequence values add nothing, so such a binding holds only its identifier.
                    case SnmpConstant.SMI_SEQUENCE:
                        break;
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHOBJ:
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHINS:
                    case SnmpConstant.SMI_ENDOFMIBVIEW:
                        oidMessLen += BerEncException(tmp, msgType);
                        if (oidMessLen == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    // Other types get no value bytes, the same as SMI_SEQUENCE.
                    default:
                        break;
                }
                mess_len += oidMessLen;
                mess.MessLen = oidMessLen; // Store length for 2'nd encoding pass

                // We add the length of our object encoding to mess_len,
                // plus the length bytes and one byte for the sequence tag.
                mess_len += (j = BerEncLen(tmp, oidMessLen)); mess_len++;
            }

            int snmp_size;
            snmp_size = mess_len; //1 byte for the tag + the x bytes for the size bytes for size

            // Adds the bindings list's SEQUENCE tag; once its length bytes are added next,
            // snmp_size is the PDU content length.
            snmp_size++;

            snmp_size += (j = BerEncLen(tmp, mess_len));

            // Integer sizes depend on their values, so they are measured with the same calls the
            // writing pass makes.
            snmp_size += (j = BerEncInteger(tmp, snmp.RequestId, SnmpConstant.SNMP_SYNTAX_INT));

            //this is bulk
            if (snmp.Operation == SnmpConstant.SNMP_PDU_BULK)
            {
                // Bulk requests put non-repeaters and max-repetitions where other PDUs carry error
                // status and index.
                snmp_size += (j = BerEncInteger(tmp, snmp.NonRepeaters, SnmpConstant.SNMP_SYNTAX_INT));
                snmp_size += (j = BerEncInteger(tmp, snmp.MaxRepetitions, SnmpConstant.SNMP_SYNTAX_INT));
            }
            else
            {
                snmp_size += (j = BerEncInteger(tmp, snmp.ErrSts, SnmpConstant.SNMP_SYNTAX_INT));
                snmp_size += (j = BerEncInteger(tmp, snmp.ErrIdx, SnmpConstant.SNMP_SYNTAX_INT));
            }

            // add pdu type Community string
            if (SnmpConstant.SNMP_PDU_SET == snmp.Operation || SnmpConstant.SNMP_PDU_V1TRAP == snmp.Operation)
            {
                // Set and v1 trap use the write community and others the read community. The
                // writing pass repeats this test, and j keeps the string's encoded size.
                j = BerEncString(tmp, snmp.WriteCommunity, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            else
            {
                j = BerEncString(tmp, snmp.ReadCommunity, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            // msg_size becomes the outer SEQUENCE content: the community element, the PDU content
            // and the PDU length bytes.
            int msg_size = j;
            msg_size += snmp_size;

            msg_size += (j = BerEncLen(tmp, snmp_size));

            // The 4 bytes added next assume the version encodes in three bytes, which
            // BerEncInteger does only for 0 to 127.
            tmp.Dispose();

            // 1 byte for the pdu tag + 3 bytes for the version
            msg_size += 4;

            j = BerEncTag(encpt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            j += BerEncLen(encpt, msg_size);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            j += BerEncInteger(encpt, snmp.Ver, SnmpConstant.SNMP_SYNTAX_INT);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;

            if (((SnmpConstant.SNMP_PDU_SET == snmp.Operation) || (SnmpConstant.SNMP_PDU_V1TRAP == snmp.Operation)))
            {
                // The community is written before Operation is rewritten below, and that rewrite
                // stays on snmp after this call returns.
                j += BerEncString(encpt, snmp.WriteCommunity, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                // Quick fix to get agents and NMS's willing to processed the v1Trap message:
                // the trap is sent with PDU type 2.
                if (SnmpConstant.SNMP_PDU_V1TRAP == snmp.Operation)
                    snmp.Operation = SnmpBase.GetResponse;
            }
            else
            {
                j += BerEncString(encpt, snmp.ReadCommunity, SnmpConstant.SNMP_SYNTAX_OCTETS);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }

            //We add A0. PDU type
            j += BerEncTag(encpt, (byte)(SnmpConstant.SNMP_CONTEXT | snmp.Operation));
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // The PDU length is snmp_size from the first pass, covering the integers and the
            // bindings list.
            j += BerEncLen(encpt, snmp_size);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            j += BerEncInteger(encpt, snmp.RequestId, SnmpConstant.SNMP_SYNTAX_INT);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            if (snmp.Operation == SnmpConstant.SNMP_PDU_BULK)
            {
                j += BerEncInteger(encpt, snmp.NonRepeaters, SnmpConstant.SNMP_SYNTAX_INT);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                j += BerEncInteger(encpt, snmp.MaxRepetitions, SnmpConstant.SNMP_SYNTAX_INT);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            else
            {
                j += BerEncInteger(encpt, snmp.ErrSts, SnmpConstant.SNMP_SYNTAX_INT);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                j += BerEncInteger(encpt, snmp.ErrIdx, SnmpConstant.SNMP_SYNTAX_INT);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
            }
            j += BerEncTag(encpt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            j += BerEncLen(encpt, mess_len);
            if (j == -1)
                return SnmpConstant.SNMP_CLASS_ERROR;
            // Each binding is written as SEQUENCE, stored MessLen, name and value. These writes
            // must reproduce the first pass byte for byte to match the lengths already emitted.
            for (i = 0; i < snmp.GetOidMessCount(); i++)
            {
                OidMess mess = snmp.GetOidMess(i);
                j += BerEncTag(encpt, SnmpConstant.SNMP_SYNTAX_SEQUENCE);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;
                j += BerEncLen(encpt, mess.MessLen);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;

                // Encode the oid
                j += BerEncOid(encpt, mess.StrOid);
                if (j == -1)
                    return SnmpConstant.SNMP_CLASS_ERROR;

                // encode value part
                msgType = (byte)mess.MessType;
                switch (msgType)
                {
                    case SnmpConstant.SMI_SEQUENCE:
                        break;
                    case SnmpConstant.SMI_INT32:
                    case SnmpConstant.SMI_INT:
                    case SnmpConstant.SMI_COUNTER32:
                    case SnmpConstant.SMI_GAUGE32:
                    case SnmpConstant.SMI_UNSIGNED32:
                    case SnmpConstant.SMI_TIMETICKS:
                        j += BerEncInteger(encpt, mess.Integer, msgType);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OCTSTR:
                    case SnmpConstant.SMI_OPAQUE:
                    case SnmpConstant.SMI_BITSSTR:
                    case SnmpConstant.SMI_IPADDR:
                        j += BerEncString(encpt, mess.Str, msgType);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_OBJID:
                        j += BerEncOid(encpt, mess.StrDoid);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_NULLOBJ:
                        j += BerEncNull(encpt);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHOBJ:
                    case SnmpConstant.SMI_EXCEPTION_NOSUCHINS:
                    case SnmpConstant.SMI_ENDOFMIBVIEW:
                        j += BerEncException(encpt, msgType);
                        if (j == -1)
                            return SnmpConstant.SNMP_CLASS_ERROR;
                        break;
                    default:
                        break;
                }
            }

            // j only tallies bytes and is not returned; 0 signals success.
            return 0;
        }

    }
}
