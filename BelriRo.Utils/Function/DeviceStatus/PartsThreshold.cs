/*
 * Holds one part's configured threshold together with the two keys under which a device status
 * dictionary stores that part's status text and remaining-life value, and uses them to reclassify
 * the status. A caller checks CheckCondition against the raw dictionary first, then passes the two
 * looked-up values to ConvertStatus. ConvertStatus routes them to the near-end or replace rule
 * chosen at construction.
 */
using System.Collections.Generic;

namespace BelriRo.Utils.Function.DeviceStatus
{
    public class PartsThreshold
    {
        private readonly ConvertType _convertType;

        public bool Enable { get; }
        public int Value { get; }
        public string StatusDicKey { get; }
        public string StatusRemainDicKey { get; }

        public PartsThreshold(int value = 0, string statusDicKey = "", string statusRemainDicKey = "",
            ConvertType convertType = ConvertType.NearEnd)
        {
            // The threshold is enabled only when all three inputs are usable; a zero value or an
            // empty or null key disables it.
            if (value != 0 && !string.IsNullOrEmpty(statusDicKey) && !string.IsNullOrEmpty(statusRemainDicKey))
            {
                this.Enable = true;
                this.Value = value;
                this.StatusDicKey = statusDicKey;
                this.StatusRemainDicKey = statusRemainDicKey;
                this._convertType = convertType;
            }
            else
            {
                // A disabled threshold is reset to zero, empty keys and the NearEnd rule, whatever
                // was passed in.
                this.Enable = false;
                this.Value = 0;
                this.StatusDicKey = string.Empty;
                this.StatusRemainDicKey = string.Empty;
                this._convertType = ConvertType.NearEnd;
            }
        }

        public string ConvertStatus(string devstatus, string remainingLife)
        {
            // Any ConvertType other than NearEnd or Replace falls to the default branch and
            // returns the status unchanged.
            switch (this._convertType)
            {
                case ConvertType.NearEnd:
                    return ConvertNearEnd(devstatus, remainingLife);

                case ConvertType.Replace:
                    return ConvertReplace(devstatus, remainingLife);

                default:
                    return devstatus;
            }
        }
        public bool CheckCondition(Dictionary<string, string> deviceRawStatus)
        {
            // Only values from 1 to 100 count here, so a negative value, which still enables the
            // threshold in the constructor, never passes. Both keys must also be present in the
            // dictionary.
            if (this.Enable && this.Value > 0 && this.Value <= 100
                && deviceRawStatus.ContainsKey(this.StatusDicKey)
                && deviceRawStatus.ContainsKey(this.StatusRemainDicKey)
                )
            {
                return true;
            }

            return false;
        }
        private string ConvertReplace(string devstatus, string remainingLife)
        {
            // Statuses other than the two this rule produces pass through untouched, so other
            // states are never overwritten.
            if (devstatus != "stable" && devstatus != "ended")
            {
                return devstatus;
            }

            int tValue;
            if (!int.TryParse(remainingLife, out tValue))
            {
                return devstatus;
            }

            // The comparison is strict: with Value 10, a remaining life of "10" gives "ended" and
            // "11" gives "stable".
            if (tValue > this.Value)
            {
                return "stable";
            }
            else
            {
                return "ended";
            }
        }
        private string ConvertNearEnd(string devstatus, string remainingLife)
        {
            // Works like ConvertReplace but toggles between "stable" and "near ended". An
            // unparsable remaining life keeps the incoming status.
            if (devstatus != "stable" && devstatus != "near ended")
            {
                return devstatus;
            }

            int tValue;
            if (!int.TryParse(remainingLife, out tValue))
            {
                return devstatus;
            }

            if (tValue > this.Value)
            {
                return "stable";
            }
            else
            {
                return "near ended";
            }
        }
    }
}
