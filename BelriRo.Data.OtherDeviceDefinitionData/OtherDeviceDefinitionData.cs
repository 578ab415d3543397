/*
 * Holds one device definition mapped to JSON through Newtonsoft.Json, with each field bound to the
 * key named in its attribute. Every key is optional, so a key missing from the input leaves the
 * field's initializer value: null for the single OID strings, Unknown and Other for the enums, and
 * an empty list for each list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelriRo.Data.OtherDeviceDefinitionData
{
    public class OtherDeviceDefinitionData
    {
        /// <summary>
        /// When written as numbers, Tool is 0, PreInstall 1 and Unknown 2, so inserting or
        /// reordering members changes what stored values mean.
        /// </summary>
        public enum DataMakeBy
        {
            Tool = 0,
            PreInstall,
            Unknown
        }

        /// <summary>
        /// Numbered in order from Hp at 0, so a numeric JSON value of 4 reads as Ricoh and Other is
        /// 11.
        /// </summary>
        public enum MakerNameEnum
        {
            Hp = 0,
            Lexmark,
            Sharp,
            Epson,
            Ricoh,
            Kyocera,
            Oki,
            Samsung,
            Xerox,
            Toshiba,
            Dell,
            Other,
        }

        /// <summary>
        /// Required.Default accepts both an absent key and an explicit null, so null can mean
        /// either.
        /// </summary>
        [JsonProperty("MACAddressOID", Required = Required.Default)]
        public string MacAddressOid = null;

        [JsonProperty("SerialNumberOID", Required = Required.Default)]
        public string SerialNumberOid = null;

        [JsonProperty("StatusOID", Required = Required.Default)]
        public string StatusOid = null;

        /// <summary>
        /// Falls back to Unknown when the key is missing, which keeps unset data apart from Tool,
        /// the enum's zero value.
        /// </summary>
        [JsonProperty("MakeData", Required = Required.Default)]
        public DataMakeBy DataMake = DataMakeBy.Unknown;

        /// <summary>
        /// readonly only stops the list reference from being reassigned, and its items can still be
        /// changed.
        /// </summary>
        [JsonProperty("ModelName", Required = Required.Default)]
        public readonly List<string> ModelNameList = new List<string>();

        /// <summary>
        /// Defaults to Other rather than Hp, which is the zero value, when the key is absent.
        /// </summary>
        [JsonProperty("MakerName", Required = Required.Default)]
        public MakerNameEnum MakerName = MakerNameEnum.Other;

        /// <summary>
        /// The total, color and mono counters each use the same four lists: OID, index OID, value
        /// OID and index key.
        /// </summary>
        [JsonProperty("TotalPageCounterOID", Required = Required.Default)]
        public List<string> TotalPageCounterOidList = new List<string>();

        [JsonProperty("TotalPageCounterIndexOID", Required = Required.Default)]
        public List<string> TotalPageCounterIndexOidList = new List<string>();

        [JsonProperty("TotalPageCounterValueOID", Required = Required.Default)]
        public List<string> TotalPageCounterValueOidList = new List<string>();

        [JsonProperty("TotalPageCounterIndexKey", Required = Required.Default)]
        public List<string> TotalPageCounterIndexKeyList = new List<string>();

        [JsonProperty("TotalColorPageCounterOID", Required = Required.Default)]
        public List<string> TotalColorPageCounterOidList = new List<string>();

        [JsonProperty("TotalColorPageCounterIndexOID", Required = Required.Default)]
        public List<string> TotalColorPageCounterIndexOidList = new List<string>();

        [JsonProperty("TotalColorPageCounterValueOID", Required = Required.Default)]
        public List<string> TotalColorPageCounterValueOidList = new List<string>();

        [JsonProperty("TotalColorPageCounterIndexKey", Required = Required.Default)]
        public List<string> TotalColorPageCounterIndexKeyList = new List<string>();

        [JsonProperty("TotalMonoPageCounterOID", Required = Required.Default)]
        public List<string> TotalMonoPageCounterOidList = new List<string>();

        [JsonProperty("TotalMonoPageCounterIndexOID", Required = Required.Default)]
        public List<string> TotalMonoPageCounterIndexOidList = new List<string>();

        [JsonProperty("TotalMonoPageCounterValueOID", Required = Required.Default)]
        public List<string> TotalMonoPageCounterValueOidList = new List<string>();

        [JsonProperty("TotalMonoPageCounterIndexKey", Required = Required.Default)]
        public List<string> TotalMonoPageCounterIndexKeyList = new List<string>();
    }
}
