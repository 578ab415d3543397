/*
 * Holds one device's values as a string-to-string dictionary and supplies the lookups used to fill
 * it. Set inserts or replaces a single key, and DicSet merges a whole dictionary by calling Set
 * for each entry; Get, Clear and Size read or reset the dictionary. The static Pjlid2Statusid map
 * translates PJL ids into the storage keys from DeviceStatusConstants. NtfCode turns a numeric
 * status string into a notification group number by searching an explicit table of codes first and
 * then inclusive code ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PJL = BelriRo.Utils.CommonLib.PJL;

namespace BelriRo.Utils.Function.DeviceStatus
{
    //
    // DB storage format
    //
    class DeviceStatusData
    {
        //
        // data 操作utility
        //
        public void Set(String key, String value)
        {
            // Works as an upsert: a new key is added and an existing one is overwritten, so
            // storing the same key twice keeps only the last value and never throws for a
            // duplicate.
            if (Data.ContainsKey(key))
            {
                Data[key] = value;
            }
            else
            {
                Data.Add(key, value);
            }
        }

        /// <summary>
        /// Indexes the dictionary directly, so asking for a key that was never stored throws
        /// KeyNotFoundException rather than returning null or an empty string.
        /// </summary>
        public String Get(String key)
        {
            return Data[key];
        }

        public void Clear()
        {
            Data.Clear();
        }

        public void DicSet(Dictionary<String, String> values)
        {
            // Merges into the current data; keys not in values are kept, and those in values win.
            foreach (var tmp in values)
            {
                this.Set(tmp.Key, tmp.Value);
            }
        }

        public Int32 Size()
        {
            return Data.Count;
        }

        //
        // data 
        //
        public Dictionary<String, String> Data = new Dictionary<String, String>();

        //
        // PJL Id mapping to Ds
        // to make DevicestatusData initial process simple!
        //
        // key : PjlId
        // value : status key constant
        public static Dictionary<PJL.PjlUtil.PjlId, String> Pjlid2Statusid = new Dictionary<PJL.PjlUtil.PjlId, string>()
        {
            { PJL.PjlUtil.PjlId.RomVersion, DeviceStatusConstants.DevicestatusConstants.RomVersion },
            { PJL.PjlUtil.PjlId.NotificationGroupId, DeviceStatusConstants.DevicestatusConstants.Brnotificationgroup },
            { PJL.PjlUtil.PjlId.Status, DeviceStatusConstants.DevicestatusConstants.Ustatuscode },
            { PJL.PjlUtil.PjlId.TotalPageCount, DeviceStatusConstants.DevicestatusConstants.TotalPageCount },

            { PJL.PjlUtil.PjlId.TonerInkReplaceCount, DeviceStatusConstants.DevicestatusConstants.BkTonerInkReplaceCount },
            { PJL.PjlUtil.PjlId.BkTonerInkReplaceCount, DeviceStatusConstants.DevicestatusConstants.BkTonerInkReplaceCount },
            { PJL.PjlUtil.PjlId.CTonerInkReplaceCount, DeviceStatusConstants.DevicestatusConstants.CTonerInkReplaceCount },
            { PJL.PjlUtil.PjlId.MTonerInkReplaceCount, DeviceStatusConstants.DevicestatusConstants.MTonerInkReplaceCount },
            { PJL.PjlUtil.PjlId.YTonerInkReplaceCount, DeviceStatusConstants.DevicestatusConstants.YTonerInkReplaceCount },

            { PJL.PjlUtil.PjlId.MentenaceInfo, DeviceStatusConstants.DevicestatusConstants.Notifybrmaintenance },
            { PJL.PjlUtil.PjlId.BeltUnitReplaceCount, DeviceStatusConstants.DevicestatusConstants.BeltReplaceCount },
            { PJL.PjlUtil.PjlId.FuserUnitReplaceCount, DeviceStatusConstants.DevicestatusConstants.FuserReplaceCount },
            { PJL.PjlUtil.PjlId.LaserUnitReplaceCount, DeviceStatusConstants.DevicestatusConstants.LaserReplaceCount },
            { PJL.PjlUtil.PjlId.WasteTonerBoxReplaceCount, DeviceStatusConstants.DevicestatusConstants.WasteboxReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKit1ReplaceCount, DeviceStatusConstants.DevicestatusConstants.Pfkit1ReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKit2ReplaceCount, DeviceStatusConstants.DevicestatusConstants.Pfkit2ReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKit3ReplaceCount, DeviceStatusConstants.DevicestatusConstants.Pfkit3ReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKit4ReplaceCount, DeviceStatusConstants.DevicestatusConstants.Pfkit4ReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKit5ReplaceCount, DeviceStatusConstants.DevicestatusConstants.Pfkit5ReplaceCount },
            { PJL.PjlUtil.PjlId.PaperFeedingKitMpReplaceCount, DeviceStatusConstants.DevicestatusConstants.PfkimpReplaceCount },
        };

        //
        // 以下、通知グループ
        //
        // notification: GroupId カテゴリ
        // ステータス: ustatus をグループ分ける
        //     * key: グループID
        //     * value: ustatusのリスト
        // 
        public static class NtfCode
        {
            /// <summary>
            /// A code's group id is the position of its list in this table, counting from 0, so
            /// reordering the lists or inserting one renumbers every group after it. For example,
            /// 40064 sits in the ninth list and yields 8.
            /// </summary>
            private static readonly List<List<int>> UstatusNotificationGroupTable =
            new List<List<int>>() 
            {
                new List<int>(){10001,40000,9900000},
                new List<int>(){12201,15022,40021,60021,60022,60120,70014,70054,9900012},
                new List<int>(){40022,60025,70004,9900011},
                new List<int>(){10006,62121,70055,9900009},
                new List<int>(){40038,60163,9900004},
                new List<int>(){62100,62102,62103,62117,62120,62122,62123,62124,62125,70050},
                new List<int>(){60005,60100,60102,60127,60156,60160,60161,60162,70500},
                new List<int>(){60101,62000,62001,62002,62101,62104,62105,62107,62109,62110,62111,62112,62115,62116,70060},
                new List<int>(){40064},
                new List<int>(){62003,62108,62119},
                new List<int>(){30016,60000},
                new List<int>(){60006,60007,60020,60023,60024,60129,60130,60131,60132,60133,60134,60135,60136,60137,60138,60142,60148,60175,60176,60177,60178,70005,70006,70007},
                new List<int>(){15001,15011,15021,60114,60115,60116,60157,60158,62114},
                new List<int>(){40010,40020,40026,60009,60026,60029,60103,60104,60106,60112,60113,60121,60122,60124,60125,60126,60149,60171,60172,60173,60174,60179,70053,70057,70058,70059},
                new List<int>(){30035,30110,40057,40058,50000,50076,60004,60008,60030,60150,60159,70003,70056,70100,70400,70501,70502,70503,70504},
                new List<int>(){30017,30018,30027,40024,40099,50007,60027,60028,60128,60140,60144,60146,60147,60151,60152,60153,60154,60155,60168,60169,60170,70001,70002,70051,70052,70420,70900,9900001},
            };
            /// <summary>
            /// Each key holds an inclusive low/high pair that maps to a group id; ids 2 and 14 each
            /// own two ranges. The list keys are only enumerated and never used for lookup, so
            /// their reference equality does not matter here.
            /// </summary>
            private static readonly Dictionary<List<int>, int> UstatusRangeNotificationGroupTable =
            new Dictionary<List<int>, int>()
            {
                { new List<int>(){64000,64256}, 1},
                { new List<int>(){42000,42999}, 2},
                { new List<int>(){65000,65256}, 2},
                { new List<int>(){41000,41999}, 11},
                { new List<int>(){50001,50006}, 14},
                { new List<int>(){50008,59999}, 14},
            };

            /// <summary>
            /// Returns -2 when the text does not parse as an Int32 (null included) or when the code
            /// is in no list and no range. The explicit lists are checked before the ranges: 50076
            /// is in list 14 and also in the range 50008-59999, and both give 14, while 50007 falls
            /// between the two ranges for 14 and is found only in list 15. Example: "64100" is in
            /// no list, then matches 64000-64256 and yields 1.
            /// </summary>
            public static int GetNtfGroupId(String ustatus)
            {
                int statuscode;
                bool converted = Int32.TryParse(ustatus, out statuscode);
                if (converted)
                {
                    // Pairs each list with its index so the index of the matching list can be
                    // returned as the group id; the lists are scanned in order and the first hit
                    // wins.
                    foreach (var tmp in UstatusNotificationGroupTable.Select((v, i) => new { v, i }))
                    {
                        if (tmp.v.Contains(statuscode))
                        {
                            return tmp.i;
                        }
                    }

                    foreach (var tmp in UstatusRangeNotificationGroupTable)
                    {
                        // Both bounds are inclusive, and the ranges do not overlap, so the order
                        // in which the dictionary is enumerated does not change the result.
                        if (statuscode >= tmp.Key[0] && statuscode <= tmp.Key[1])
                        {
                            return tmp.Value;
                        }
                    }
                }

                // unknown
                return -2;
            }

        }
    }
}
