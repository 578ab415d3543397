/*
 * Holds an address, an error number and an ordered list of OidData values. Values are read back by
 * index, with null for positions past the end.
 */
using System.Collections.Generic;

namespace Library.Network.Snmp
{
    public class BcOidData
    {
        private readonly List<OidData> _list;

        public string Address { get; set; }

        public int ErrorNum { get; set; }

        public BcOidData()
        {
            _list = new List<OidData>();
        }

        public void Clear()
        {
            _list.Clear();
        }

        public void Add(OidData data)
        {
            _list.Add(data);
        }

        public OidData GetValue(int i)
        {
            if (_list.Count <= i) return null;
            return _list[i];
        }
    }
}
