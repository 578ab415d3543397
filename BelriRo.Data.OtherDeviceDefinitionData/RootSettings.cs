/*
 * Holds the top-level JSON object: a schema version and the list of device definitions.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;

namespace BelriRo.Data.OtherDeviceDefinitionData
{
    public class RootSettings
    {
        /// <summary>
        /// Required.Always makes deserialization throw if either key is missing or null.
        /// </summary>
        [JsonProperty("SchemaVersion", Required = Required.Always)]
        public int SchemaVersion;

        [JsonProperty("Devices", Required = Required.Always)]
        public List<OtherDeviceDefinitionData> Devices = new List<OtherDeviceDefinitionData>();
    }
}
