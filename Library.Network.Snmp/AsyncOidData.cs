/*
 * Collects the outcome of one decoded SNMP message for the asynchronous path. BerDecode and
 * GetInstance fill ErrSts, ErrIdx and MessNum here and append one OidData per variable binding, in
 * packet order.
 */
using System.Collections.Generic;

namespace Library.Network.Snmp
{
    public class AsyncOidData
    {
        private readonly List<OidData> _list;

        public string Address { get; set; }
        public int MessNum { get; set; }
        public int ErrSts { get; set; }
        public int ErrIdx { get; set; }

        public AsyncOidData()
        {
            ErrIdx = 0;
            ErrSts = 0;
            MessNum = 0;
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
            // Past the end it returns null, but a negative index still reaches the list indexer
            // and throws.
            return _list.Count > i ? _list[i] : null;
        }
    }
}
