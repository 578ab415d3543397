/*
 * Carries one decoded variable binding on the asynchronous path: the OID, the value's tag in
 * MessType, and the value as integer, text or bytes.
 */
using System;
using System.Linq;

namespace Library.Network.Snmp
{
    [Serializable]
    public class OidData
    {
        public string Ostring;
        public int MessType;
        public byte[] OstringByte;
        private string _oid;
        public int[] OidArray;
        public string HexVal;
        /// <summary>
        /// int.MinValue stays when no value was decoded, as for Null or the exception tags.
        /// </summary>
        public int Integer = int.MinValue;

        public OidData()
        {
            MessType = NetworkTypeCode.Null;
        }


        public string Oid
        {
            set
            {
                _oid = value;
                var vals = _oid.Split('.');
                // "1.3.6" becomes {1, 3, 6}; an empty or non-numeric part makes int.Parse throw.
                OidArray = vals.Select(int.Parse).ToArray();
            }
            get { return _oid; }
        }
    }
}
