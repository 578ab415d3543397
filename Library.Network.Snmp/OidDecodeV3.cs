/*
 * Decodes an SNMPv3 message into an SnmpBase object, or into an AsyncOidData when one is passed,
 * reusing the BER readers inherited from OidDecode. BerDecodeV3 reads the outer sequence, version,
 * global header and security parameters, and checks the HMAC when the message carries a 12-byte
 * authentication field. When the privacy flag is set, it decrypts the scoped PDU with DES or AES
 * and swaps the working stream for the plaintext. From the scoped PDU on, the steps match the
 * v1/v2c layout and end in GetInstance, except that REPORT PDUs skip the bindings; exceptions from
 * the readers, the HMAC step or decryption all return DecodeTypes.ErrDecode.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Net;

namespace Library.Network.Snmp
{
    /// <summary>
    /// Derives from OidDecode only to reach its protected readers; both members are static.
    /// </summary>
    internal class OidDecodeV3 : OidDecode
    {
        /// <summary>
        /// Built the SNMP-String received from network connection (decodes the SNMP string in order of SNMPv3). 
        /// </summary>
        /// <param name="snmp">Snmp object.</param>
        /// <param name="datas">Asynchronous var of type AsyncOidData.</param>
        /// <param name="packet">SNMP string.</param>
        /// <returns>DecodeTypes (OK, ErrDecode).</returns>
        public static int BerDecodeV3(SnmpBase snmp, AsyncOidData datas, byte[] packet)
        {
            var stream = new MemoryStream(packet);
            // message receives the decrypted scoped PDU when privacy is used.
            var message = new MemoryStream();
            ulong integer = 0;
            int messNum = 0;
            // One OctStr serves several fields in turn, so each value must be taken out before the
            // next read into it.
            var octStr = new OctStr();
            var isAsync = datas != null;

            try
            {
                byte tag;
                ushort len;

                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //Version
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // The version is read again here only to advance the position; BerDecode has
                // already found it to be version 3.
                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //HeaderData
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //MsgId
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                snmp.RcvV3GlobalDataMsgid = (int)integer;

                //Max-Size
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // Max-size is read and discarded.
                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //Flags
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref octStr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // Only the first byte of the flags string is used; an empty flags string makes
                // this index throw and fails the packet.
                var flg = octStr.ToArray()[0];
                // The flags byte drives two checks below: the auth bit when the authentication
                // field is not 12 bytes, and the privacy bit for decryption.
                snmp.RcvV3GlobalDataMsgFlag = flg;

                //SecurityModel
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                snmp.RcvV3GlobalDataSecurityModel = (int)integer;

                //Security-Param
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                // The security parameters are an OCTET STRING wrapping a sequence; only the
                // string's header is read here, and the sequence is parsed in place.
                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //Security-Param Sequenz
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //EngineId
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref octStr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // The engine ID keeps a reference to the array just filled. It stays intact
                // because each later read into octStr allocates a new array through SetBuffer.
                snmp.RcvV3AuthEngineId = octStr.ToArray();

                //EngineBoots
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // Engine boots and time are kept on snmp, and the AES path of decrypt_scoped_pdu
                // builds its IV from them.
                snmp.RcvV3AuthEngineBoots = (int)integer;

                //EngineTime
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                snmp.RcvV3AuthEngineTime = (int)integer;

                //UserName
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // The user name is decoded straight into the OctStr held by snmp.
                if (OidDecode.BerDecString(stream, ref snmp.RcvV3UserName, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                //AuthParam
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref octStr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // A 12-byte authentication field is checked even when the auth flag is clear. A
                // field of any other length is accepted only when the auth flag is clear.
                if (len == 12)
                {
                    Buffer.BlockCopy(octStr.ToArray(), 0, snmp.RcvV3AuthParameters, 0, 12);
                    // The digest is computed over the whole message with the authentication field
                    // set to zeros. So a copy of the packet is blanked at the 12 bytes just read,
                    // which end at the current position of the original stream.
                    var checkBytes = new byte[packet.Length];
                    var tmp = new byte[12];
                    Buffer.BlockCopy(packet, 0, checkBytes, 0, packet.Length);
                    Buffer.BlockCopy(tmp, 0, checkBytes, (int)stream.Position - 12, tmp.Length);
                    // GenerateHmac is given the received flags and the blanked copy.
                    // snmp.V3AuthParameters is then compared with the received 12 bytes, and any
                    // mismatch rejects the packet.
                    V3Util.GenerateHmac(snmp.RcvV3GlobalDataMsgFlag, snmp.V3AuthProto, checkBytes, snmp);
                    if (!snmp.V3AuthParameters.SequenceEqual(snmp.RcvV3AuthParameters))
                        return DecodeTypes.ErrDecode;
                }
                else if ((flg & SnmpConstant.SNMP_MSG_FLAGS_AUTH) != 0)
                {
                    return DecodeTypes.ErrDecode;
                }

                //PrivacyParam
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref octStr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // Privacy parameters are copied only when exactly 8 bytes arrive; otherwise
                // RcvV3PrivacyParameters keeps what it held, and decryption uses that.
                if (len == 8)
                {
                    Buffer.BlockCopy(octStr.ToArray(), 0, snmp.RcvV3PrivacyParameters, 0, 8);
                }

                //HeaderData als dec_scopedPdu
                if ((flg & SnmpConstant.SNMP_MSG_FLAGS_PRIVACY) != 0)
                {
                    // With the privacy flag set, the scoped PDU is an OCTET STRING of ciphertext.
                    // Its length is read only to advance; decryption takes everything from the
                    // position to the end of the packet.
                    if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                        return DecodeTypes.ErrDecode;

                    if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                        return DecodeTypes.ErrDecode;

                    if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                        return DecodeTypes.ErrDecode;

                    // After decryption, the working stream is replaced by one holding only the
                    // plaintext, rewound to zero, so every later read works on the decrypted
                    // bytes.
                    decrypt_scoped_pdu(stream, message, snmp);
                    stream.Close();
                    stream = new MemoryStream();
                    stream.Write(message.ToArray(), 0, (int)message.Length);
                    stream.Position = 0;
                }

                // 5) SNMP Head in snmpV3Message
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // DES leaves up to 7 padding bytes after the scoped PDU; the bindings end with it.
                stream.SetLength(stream.Position + len);

                // Context EngineId
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref octStr, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // The copy writes len bytes into the array snmp already holds; a value longer than
                // that array makes BlockCopy throw, which fails the packet.
                Buffer.BlockCopy(octStr.ToArray(), 0, snmp.RcvV3ContextEngineId, 0, len);

                // Context Name
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_OCTETS)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecString(stream, ref snmp.RcvV3ContextName, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // 4) Decode PDU type
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                // The low five bits of the context-specific PDU tag give the operation, as in
                // BerDecode.
                snmp.RcvOperation = tag & 0x1F;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // 5) RequestID
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;
                snmp.RcvRequestId = (int)integer;

                // 6)Deocode Error
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // Handled as in BerDecode: GetBulk reuses the error slots for non-repeaters and
                // max-repetitions, and error status 1 is stored and then rejected.
                if (snmp.RcvOperation == SnmpTypes.GETBULKREQUEST)
                    snmp.RcvNonRepeaters = (int)integer;
                else
                {
                    if (isAsync)
                        datas.ErrSts = (int)integer;
                    else
                        snmp.ErrSts = (int)integer;
                    if (1 == (int)integer)
                        return DecodeTypes.ErrDecode;
                }

                //7) Deocode Error-Index
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_INT)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecInteger(stream, ref integer, len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (snmp.RcvOperation == SnmpTypes.GETBULKREQUEST)
                    snmp.RcvMaxRepetitions = (int)integer;
                else if (isAsync)
                    datas.ErrIdx = (int)integer;
                else
                    snmp.ErrIdx = (int)integer;

                //8)Decode OidMess
                if (OidDecode.BerDecTag(stream, out tag) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                if (tag != SnmpConstant.SNMP_SYNTAX_SEQUENCE)
                    return DecodeTypes.ErrDecode;

                if (OidDecode.BerDecLen(stream, out len) != DecodeTypes.OK)
                    return DecodeTypes.ErrDecode;

                // REPORT PDUs are not parsed for bindings, so messNum stays 0 and zero is stored
                // as the count.
                if (snmp.RcvOperation != SnmpTypes.REPORT) messNum = OidDecode.GetInstance(snmp, datas, stream);
                if (messNum == -1)
                {
                    return DecodeTypes.ErrDecode;
                }
                // The count is written again after GetInstance, which already stores it.
                if (isAsync)
                    datas.MessNum = messNum;
                else
                    snmp.RetMessNum = messNum;
                return DecodeTypes.OK;
            }
            catch (Exception)
            {
                return DecodeTypes.ErrDecode;
            }
        }

        /// <summary>
        /// decode_scoped_pdu.
        /// </summary>
        /// <param name="encPdu">Encrypted Packet.</param>
        /// <param name="unencPdu">Decrypted Packet.</param>
        /// <param name="snmp">Snmp object.</param>
        private static void decrypt_scoped_pdu(MemoryStream encPdu, MemoryStream unencPdu, SnmpBase snmp)
        {
            // Reads ciphertext from the current position of encPdu to its end and appends the
            // plaintext to unencPdu. A privacy protocol other than DES or AES writes nothing, so
            // the later reads find an empty stream and fail.
            if (snmp.V3PrivacyProto == SnmpConfig.ProtoDES)
            {
                int j;
                var iv = new byte[8];
                var desKey = new byte[8];
                var keys = new byte[32];
                // UsmGetKey fills the 32-byte buffer with privacy key material. The first 8 bytes
                // are the DES key, and bytes 8 to 15 are XORed with the received privacy
                // parameters to form the IV.
                V3Util.UsmGetKey(ref keys, V3Util.KeySelectorPrivacy, snmp);
                Buffer.BlockCopy(keys, 0, desKey, 0, 8);
                for (j = 0; j < 8; j++)
                {
                    iv[j] = (byte)(snmp.RcvV3PrivacyParameters[j] ^ keys[8 + j]);
                }

                // DES runs in the provider's default CBC mode, first with no padding removal.
                var des = new DESCryptoServiceProvider() { Key = desKey, IV = iv, Padding = PaddingMode.None };
                var arDeEncData = new byte[encPdu.Length - encPdu.Position];
                Buffer.BlockCopy(encPdu.ToArray(), (int)encPdu.Position, arDeEncData, 0, (int)(encPdu.Length - encPdu.Position));
                var cs = des.CreateDecryptor();
                try
                {
                    var buffer = cs.TransformFinalBlock(arDeEncData, 0, arDeEncData.Length);
                    unencPdu.Write(buffer, 0, buffer.Length);
                }
                catch
                {
                    // If the first decryption throws, it is retried with PaddingMode.Zeros; an
                    // exception from the retry propagates to BerDecodeV3's catch.
                    des.Padding = PaddingMode.Zeros;
                    var cs2 = des.CreateDecryptor();
                    var buffer = cs2.TransformFinalBlock(arDeEncData, 0, arDeEncData.Length);
                    unencPdu.Write(buffer, 0, buffer.Length);
                    cs2.Dispose();
                }
                cs.Dispose();
            }
            else if (snmp.V3PrivacyProto == SnmpConfig.ProtoAes)
            {
                var iv = new byte[16];
                // length is the ciphertext byte count: everything after the OCTET STRING header to
                // the end of the packet.
                var length = encPdu.Length - encPdu.Position;

                // The 16-byte AES IV is engine boots and engine time, each as 4 big-endian bytes
                // (HostToNetworkOrder before GetBytes), followed by the 8 privacy parameter bytes;
                // boots 5 gives 00 00 00 05.
                Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(snmp.RcvV3AuthEngineBoots)), 0, iv, 0, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(snmp.RcvV3AuthEngineTime)), 0, iv, 4, 4);
                Buffer.BlockCopy(snmp.RcvV3PrivacyParameters, 0, iv, 8, 8);

                var keys = new byte[32];
                V3Util.UsmGetKey(ref keys, V3Util.KeySelectorPrivacy, snmp);

                var aesKey = new byte[16];
                // The first 16 bytes of the privacy key material form the AES-128 key.
                Buffer.BlockCopy(keys, 0, aesKey, 0, 16);
                var aes = new RijndaelManaged() { IV = iv, Key = aesKey, Mode = CipherMode.CFB, Padding = PaddingMode.Zeros };

                // A partial final block is decrypted from a zero-filled block. For example, 45
                // ciphertext bytes give mod 13 and are padded to 48, and only the first 45
                // decrypted bytes are written out.
                var mod = (int)length % 16;
                var arEncData = mod == 0 ? new byte[length] : new byte[length + 16 - mod];
                Buffer.BlockCopy(encPdu.ToArray(), (int)encPdu.Position, arEncData, 0, (int)(encPdu.Length - encPdu.Position));
                if (mod != 0)
                {
                    for (var i = 0; i < 16 - mod; i++) arEncData[length + i] = 0;
                }
                else
                {
                    //no padding needed
                    aes.Padding = PaddingMode.None;
                }

                using (var decryptor = aes.CreateDecryptor())
                {
                    var arDeEncData = decryptor.TransformFinalBlock(arEncData, 0, arEncData.Length);
                    unencPdu.Write(arDeEncData, 0, (int)length);
                }
            }
        }
    }
}
