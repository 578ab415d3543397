/*
 * Keeps an SNMP octet string as a byte buffer with its size and as a separate text copy. SetBuffer
 * and SetHex fill the bytes, and SetStringWithoutBuffer fills only the text.
 */
using System;

namespace Library.Network.Snmp
{
    public class OctStr
    {
        private int _num;
        private string _str;
        private byte[] _elem;

        public byte[] ToArray()
        {
            return _elem;
        }

        public void SetStringWithoutBuffer(string s)
        {
            _str = s;
        }

        public string GetString()
        {
            return _str;
        }

        public String GetHexString()
        {
            return BitConverter.ToString(_elem).Replace("-", String.Empty); ;
        }

        public int GetStringLength()
        {
            return _str == null ? 0 : _str.Length;
        }

        public void SetString(string s)
        {
            _str = s;
            // The size follows the text length, but the new buffer is all zeros; the characters
            // are not encoded into it.
            _num = s.Length;
            _elem = new byte[s.Length];
        }

        public int GetSize()
        {
            return _num;
        }

        public void SetBuffer(int size)
        {
            _num = size;
            _elem = new byte[size];
        }

        public void SetHex(string s)
        {
            // Two hex digits make one byte, so "0A1B" gives the two bytes 0x0A and 0x1B; an odd
            // trailing digit is dropped by the integer division.
            _num = s.Length / 2;
            _elem = new byte[_num];
            for (int i = 0; i < _num; i++)
            {
                string substr = s.Substring(i * 2, 2);
                _elem[i] = Convert.ToByte(substr, 16);
            }
            _str = string.Empty;
        }
    }
}
