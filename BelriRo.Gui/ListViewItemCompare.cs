/*
 * Orders device list rows by a ListView column. The column index given at construction decides
 * whether rows compare by image index, by ordinal subitem text, or by parsed IP address. The sort
 * flag sets the direction by swapping the two operands rather than negating the result. IP text is
 * parsed to address bytes and compared byte by byte, so addresses sort numerically instead of as
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BelriRo.Gui
{


    public class ListViewItemCompare : IComparer
    {
        private readonly bool _needSort;
        private readonly int _col;

        /// <summary>
        /// column is cast to DeviceListIndex in Compare, so it must equal that column's subitem
        /// index. sort true gives ascending order and false gives descending.
        /// </summary>
        public ListViewItemCompare(int column, bool sort)
        {
            _col = column;
            _needSort = sort;
        }
        /// <summary>
        /// Returns null for empty or unparsable text. An IPv4 address gives 4 bytes and an IPv6
        /// address gives 16.
        /// </summary>
        private byte[] ItemTextToIPStrings(String text)
        { //EX.`10.11.103.123` -> data of IPstrings.
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }
            byte[] ipSegments = null;

            if (System.Net.IPAddress.TryParse(text, out System.Net.IPAddress ipAddress))
            {
                ipSegments = ipAddress.GetAddressBytes();
            }
            return ipSegments;
        }
        private int IPCompare(byte[] ip1Segments, byte[] ip2Segments)
        {
            if (ip1Segments == null && ip2Segments == null)
            {
                return 0;
            }
            if (ip1Segments == null)
            {
                return -1;
            }
            if (ip2Segments == null)
            {
                return 1;
            }
            int compareResult = -1;
            if (ip1Segments.ToList().Count != 4)
            {
                if (ip2Segments.ToList().Count != 4)
                {
                    compareResult = 0;
                }
                else
                {
                    compareResult = -1;
                }
            }
            else if (ip2Segments.ToList().Count != 4)
            {
                compareResult = 1;
            }
            else
            {
                int i;
                for (i = 0; i < 4; i++)
                {
                    if (ip1Segments[i] > ip2Segments[i])
                    {
                        compareResult = 1;
                        break;
                    }
                    if (ip1Segments[i] < ip2Segments[i])
                    {
                        compareResult = -1;
                        break;
                    }
                }
                // i reaches 4 only when no byte differed, which means the addresses are equal.
                if (i == 4)
                {
                    compareResult = 0;
                }
            }
            return compareResult;
        }
        public int Compare(object obj1, object obj2) // Arbitrary objects can be compared
        {
            // Columns without a case keep this -1, and so does a Header pair that contains a null
            // item.
            int compareResult = -1;

            switch ((DeviceListIndex)_col)
            {

                case DeviceListIndex.Header:
                    ListViewItem item1Ordered = (ListViewItem)obj1;
                    ListViewItem item2Ordered = (ListViewItem)obj2;
                    if (item1Ordered != null && item2Ordered != null)
                    {
                        var item1Text = item1Ordered.ImageIndex;
                        var item2Text = item2Ordered.ImageIndex;
                        compareResult = (_needSort) ? String.CompareOrdinal(item1Text.ToString(), item2Text.ToString()) : String.CompareOrdinal(item2Text.ToString(), item1Text.ToString());
                    }
                    break;

                case DeviceListIndex.Connection:
                case DeviceListIndex.Model:
                case DeviceListIndex.Nodename:
                case DeviceListIndex.SerailNum:
                case DeviceListIndex.MacAddress:
                case DeviceListIndex.Location:
                case DeviceListIndex.Contact:
                case DeviceListIndex.Updated:
                case DeviceListIndex.Discovered:
                    compareResult = (_needSort) ? String.CompareOrdinal(((ListViewItem)obj1)?.SubItems[_col].Text, ((ListViewItem)obj2)?.SubItems[_col].Text) : String.CompareOrdinal(((ListViewItem)obj2)?.SubItems[_col].Text, ((ListViewItem)obj1)?.SubItems[_col].Text);
                    break;

                case DeviceListIndex.Ipaddress:
                    var item1IP = ((ListViewItem)obj1)?.SubItems[_col].Text;
                    var item2IP = ((ListViewItem)obj2)?.SubItems[_col].Text;

                    byte[] ip1Segments = ItemTextToIPStrings(item1IP);
                    byte[] ip2Segments = ItemTextToIPStrings(item2IP);


                    compareResult = (_needSort) ? IPCompare(ip1Segments, ip2Segments) : IPCompare(ip2Segments, ip1Segments);
                    break;
            }
            return compareResult;
        }
    }
}
