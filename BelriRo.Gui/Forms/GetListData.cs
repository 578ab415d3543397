/*
 * Copies the items of a ListBox or ListView into a new list of strings, returning an empty list
 * for a null or empty control.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace BelriRo.Gui.Forms
{
    public static class GetListData
    {
        /// <summary>
        /// Items are converted with ToString, so non-string items give whatever their ToString
        /// returns.
        /// </summary>
        public static List<string> GetListBoxData(ListBox list)
        {
            List<string> selectItems = new List<string>();

            if (list != null && list.Items.Count > 0)
            {
                foreach (var item in list.Items)
                {
                    selectItems.Add(item.ToString());
                }
            }

            return selectItems;
        }

        /// <summary>
        /// Takes each item's Text, its first column; subitems are not read.
        /// </summary>
        public static List<string> GetListviewData(ListView list)
        {
            List<string> selectItems = new List<string>();

            if (list != null && list.Items.Count > 0)
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    selectItems.Add(list.Items[i].Text);
                }
            }

            return selectItems;
        }
    }
}
