/*
 * Carries one SNMP variable in two directions. Set copies a caller's OidData into the outgoing
 * fields (MessType, StrOid, Integer, Str, StrDoid). Get copies the reply fields (RetMessType,
 * StrRetOid, RetInteger, Retstr, StrRetDoid) back into an OidData. The two groups are separate, so
 * Set never changes what Get returns, and the Ret fields must be filled by other code between the
 * two calls. Both methods switch on a DataTypes code cast to int, and a type code matching no case
 * leaves the value fields as they were.
 */
using System;
using System.Linq;
using System.Text;

namespace Library.Network.Snmp
{
    public class OidMess
    {
        public string StrOid { get; set; }
        public string StrDoid { get; set; }

        /// <summary>
        /// Holds a DataTypes code as an int, and it decides which value field Set fills.
        /// </summary>
        public int MessType { get; set; }
        public int Integer { get; set; }
        /// <summary>
        /// Holds the bytes of an outgoing string or IP address, depending on MessType.
        /// </summary>
        public OctStr Str;
        public int MessLen;

        /// <summary>
        /// These reply fields are read only by Get.
        /// </summary>
        public int RetMessType { get; set; }
        public int RetInteger { get; set; }
        public OctStr Retstr;

        public string StrRetOid { get; set; }
        public string StrRetDoid { get; set; }

        /// <summary>
        /// Both OctStr buffers are created here so Set and Get can call into them without null
        /// checks; the string properties stay null until assigned.
        /// </summary>
        public OidMess()
        {
            Integer = 0;
            RetMessType = 0;
            RetInteger = 0;
            Str = new OctStr();
            Retstr = new OctStr();
        }

        /// <summary>
        /// Always returns true; the type and OID are copied before the switch, so every case,
        /// including the empty ones, still records them.
        /// </summary>
        public bool Set(OidData data)
        {
            MessType = data.MessType;
            StrOid = data.Oid;

            switch (MessType)
            {
                case ((int)DataTypes.SNMP_INTEGER):
                    {
                        Integer = data.Integer;
                        break;
                    }
                case ((int)DataTypes.SNMP_STRING):
                    {
                        // A non-empty HexVal takes precedence over Ostring for string values.
                        if (string.IsNullOrEmpty(data.HexVal))
                        {
                            Str.SetString(data.Ostring);
                        }
                        else
                        {
                            Str.SetHex(data.HexVal);
                        }
                        break;
                    }
                case ((int)DataTypes.SNMP_OID):
                    {
                        StrDoid = data.Ostring;
                        break;
                    }
                case ((int)DataTypes.NULLOBJ):
                    {
                        //Null Object - nothing to do
                        break;
                    }
                case ((int)DataTypes.IPADDR):
                    {
                        // The buffer is sized to four bytes before any parsing, and data.Integer
                        // equal to 4 skips parsing entirely and leaves it as SetBuffer made it.
                        Str.SetBuffer(4);
                        if (data.Integer != 4)
                        {
                            int i = data.Ostring.IndexOf('.');
                            int start = 0; int octetIndex = 0;
                            byte[] octets = Str.ToArray();

                            while (i != -1)
                            {
                                var part = data.Ostring.Substring(start, i - start);
                                // byte.Parse throws FormatException on a non-numeric part and
                                // OverflowException on a part above 255.
                                octets[octetIndex] = byte.Parse(part);
                                start = i + 1; octetIndex++;
                                i = data.Ostring.IndexOf('.', start);
                            }
                            var lastPart = data.Ostring.Substring(start);
                            octets[octetIndex] = byte.Parse(lastPart);
                        }
                        break;
                    }
                case ((int)DataTypes.COUNTER):
                    {
                        Integer = data.Integer;
                        break;
                    }
                case ((int)DataTypes.GAUGE):
                    {
                        Integer = data.Integer;
                        break;
                    }
                case ((int)DataTypes.TIMETICKS):
                    {
                        Integer = data.Integer;
                        break;
                    }
                // OPAQUE, NSAP, BITSTRING and ENDOFMIBVIEW store no value, only the type and OID
                // set above.
                case ((int)DataTypes.OPAQUE):
                    {
                        break;
                    }
                case ((int)DataTypes.NSAP):
                    {
                        // This is used if there is an unusual network addressing scheme being used
                        break;
                    }
                case ((int)DataTypes.COUNTER64):
                    {
                        Integer = data.Integer;
                        break;
                    }
                case ((int)DataTypes.BITSTRING):
                    {
                        break;
                    }
                case ((int)DataTypes.ENDOFMIBVIEW):
                    {
                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Oid and MessType are always overwritten; value fields are written only by the cases that
        /// handle them, so in the empty cases the caller's earlier values remain.
        /// </summary>
        public void Get(ref OidData data)
        {
            data.Oid = this.StrRetOid;
            data.MessType = RetMessType;

            switch (RetMessType)
            {
                case ((int)DataTypes.SNMP_STRING):
                    {
                        // Integer carries the byte length, Ostring the text form and OstringByte
                        // the raw bytes.
                        data.Integer = Retstr.GetSize(); data.Ostring = Retstr.GetString();
                        data.OstringByte = Retstr.ToArray();
                        break;
                    }
                case ((int)DataTypes.IPADDR):
                    {
                        data.Ostring = string.Empty;
                        // A reply address that is not exactly four bytes yields an empty Ostring
                        // and Integer 0.
                        if (Retstr.GetSize() != 4)
                        {
                            data.Integer = 0;
                        }
                        else
                        {
                            byte[] octets = Retstr.ToArray();
                            int i = 0;
                            for (i = 0; i < (this.Retstr.GetSize() - 1); i++)
                            {
                                data.Ostring += octets[i].ToString(); data.Ostring += ".";
                            }
                            data.Ostring += octets[i].ToString();
                            data.Integer = data.Ostring.Length;
                            data.OstringByte = Retstr.ToArray();
                        }
                        break;
                    }
                // Each numeric type copies RetInteger and clears Ostring, so COUNTER64 also passes
                // through an int here.
                case ((int)DataTypes.INTEGER):
                    {
                        data.Integer = RetInteger;
                        data.Ostring = string.Empty;
                        break;
                    }
                case ((int)DataTypes.COUNTER):
                    {
                        data.Integer = RetInteger;
                        data.Ostring = string.Empty;
                        break;
                    }
                case ((int)DataTypes.GAUGE):
                    {
                        data.Integer = RetInteger;
                        data.Ostring = string.Empty;
                        break;
                    }
                case ((int)DataTypes.TIMETICKS):
                    {
                        data.Integer = RetInteger;
                        data.Ostring = string.Empty;
                        break;
                    }
                case ((int)DataTypes.OID):
                    {
                        // StrRetDoid must be set beforehand, since a null value would make the
                        // Length call throw.
                        data.Ostring = StrRetDoid;
                        data.Integer = data.Ostring.Length;
                        break;
                    }
                case ((int)DataTypes.COUNTER64):
                    {
                        data.Integer = RetInteger;
                        data.Ostring = string.Empty;
                        break;
                    }
                case ((int)DataTypes.BITSTRING):
                    {
                        break;
                    }
                case ((int)DataTypes.NULLOBJ):
                    {
                        break;
                    }
                case ((int)DataTypes.OPAQUE):
                    {
                        break;
                    }
                case ((int)DataTypes.NSAP):
                    {
                        break;
                    }
            }
        }
    }
}
