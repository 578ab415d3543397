/*
 * Loads printer definition entries from every JSON file in a folder into one shared static list,
 * then answers lookups by model name and maker against that list. GetFile must run before GetData
 * can find anything; until then GetData returns only its built-in default. Both methods lock the
 * same list, so a reload and a lookup never interleave. Makers are converted to the definition
 * file's maker enum before comparison.
 */
using BelriRo.Utils;

namespace BelriRo.Utils.Data.OtherDeviceDefinitionData
{
    public static class OtherDeviceDefinitionDataManager
    {
        /// <summary>
        /// This is the single store shared by GetFile and GetData. It is also the lock object, and
        /// GetFile replaces its Devices contents on each successful directory read.
        /// </summary>
        private static readonly BelriRo.Data.OtherDeviceDefinitionData.RootSettings DataList =
            new BelriRo.Data.OtherDeviceDefinitionData.RootSettings();

        public static int GetFile(string path)
        {
            // The check runs before Clear, so a missing folder returns -1 and keeps whatever an
            // earlier call loaded.
            if (!System.IO.Directory.Exists(path))
            {
                return -1;
            }

            lock (DataList)
            {
                // The list is cleared first so that a reload replaces entries instead of
                // appending. If every file fails to parse, the result is 0.
                DataList.Devices.Clear();
                // Every file in the folder is read regardless of extension, subfolders are not
                // searched, and no sorting is done. GetData takes the first match, so the order
                // returned here decides which duplicate wins.
                var files = System.IO.Directory.GetFiles(path);
                for (var i = 0; i < files.Length; i++)
                {
                    using (var sr = new System.IO.StreamReader(files[i]))
                    {
                        try
                        {
                            // A file that is not valid JSON for RootSettings throws here and is
                            // skipped. An empty file deserializes to null, so the next line throws
                            // and the catch skips that file too.
                            var fileData =
                                (BelriRo.Data.OtherDeviceDefinitionData.RootSettings)
                                new Newtonsoft.Json.JsonSerializer().Deserialize(sr,
                                    typeof (BelriRo.Data.OtherDeviceDefinitionData.RootSettings));

                            // Each successfully read file overwrites SchemaVersion, so the last
                            // file read decides the stored value.
                            DataList.SchemaVersion = fileData.SchemaVersion;
                            DataList.Devices.AddRange(fileData.Devices);
                        }
                        catch (System.Exception)
                        {
                            // A failed file contributes nothing, and the loop carries on with the
                            // next file.
                            continue;
                        }
                    }
                }

                // This counts entries across all files, with duplicates kept.
                return DataList.Devices.Count;
            }
        }

        /// <summary>
        /// Never returns null. Lookup order is: model prefix with Tool (printer MIB) data, then
        /// model prefix with PreInstall (maker-unique) data, then a maker-wide Tool entry with no
        /// model list, then a default holding only the standard page count OID. Within each step the
        /// first loaded match wins, so file order matters.
        /// </summary>
        public static BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData GetData(string modelName, DeviceMaker makerName)
        {
            lock (DataList)
            {
                // A fresh default object is built on every call and returned only when no tier
                // matches. Its DataMake is Tool.
                var returnDate = new BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData
                {
                    DataMake = BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.DataMakeBy.Tool
                };
                returnDate.TotalPageCounterOidList.Add(CommonLib.Mib.MibUtil.ConvertMibId2Oid(CommonLib.Mib.MibUtil.MibId.PageCount));

                //デバイスモデル名先頭判定
                var tempDate = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(DataList.Devices,
                    x => System.Linq.Enumerable.Any(
                        x.ModelNameList)
                         &&
                         System.Linq.Enumerable.Any(x.ModelNameList,
                             y => modelName.IndexOf(y, System.StringComparison.Ordinal) == 0)
                         && x.MakerName == ConvertDeviceMakerToMakerNameEnum(makerName)
                         && (x.DataMake ==
                             BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.DataMakeBy.Tool)));
                // Tier 1 requires a non-empty ModelNameList, a list entry that is an ordinal,
                // case-sensitive prefix of modelName, the same converted maker, and Tool data. For
                // example, entry "MX-" matches "MX-2640" but not "mx-2640". An empty-string entry
                // matches every model, because IndexOf of an empty string returns 0.
                if (System.Linq.Enumerable.Any(tempDate))
                {
                    return tempDate[0];
                }

                // Tier 2 applies the same model-prefix and maker test but accepts only PreInstall
                // entries, so Tool data for a model always takes precedence.
                tempDate = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(DataList.Devices, x =>
                    System.Linq.Enumerable.Any(x.ModelNameList)
                    &&
                    System.Linq.Enumerable.Any(x.ModelNameList,
                        y => modelName.IndexOf(y, System.StringComparison.Ordinal) == 0)
                    && x.MakerName == ConvertDeviceMakerToMakerNameEnum(makerName)
                    && (x.DataMake ==
                        BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.DataMakeBy.PreInstall)));
                if (System.Linq.Enumerable.Any(tempDate))
                {
                    return tempDate[0];
                }

                //タイトル名判定(共通)
                tempDate = System.Linq.Enumerable.ToArray(
                    System.Linq.Enumerable.Where(DataList.Devices,
                        x =>
                            !System.Linq.Enumerable.Any(x.ModelNameList)
                            && x.MakerName == ConvertDeviceMakerToMakerNameEnum(makerName)
                            && (x.DataMake ==
                                BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.DataMakeBy.Tool)));
                // Tier 3 takes entries with an empty ModelNameList, which act as maker-wide
                // definitions; only Tool entries qualify.
                if (System.Linq.Enumerable.Any(tempDate))
                {
                    return tempDate[0];
                }

                return returnDate;
            }
        }

        /// <summary>
        /// Any DeviceMaker without its own case maps to Other, Brother among them, so those devices
        /// match only definitions tagged Other.
        /// </summary>
        private static BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum
            ConvertDeviceMakerToMakerNameEnum(DeviceMaker data)
        {
            switch (data)
            {
                case DeviceMaker.Hp:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Hp;
                case DeviceMaker.Lexmark:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Lexmark;
                case DeviceMaker.Sharp:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Sharp;
                case DeviceMaker.Epson:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Epson;
                case DeviceMaker.Ricoh:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Ricoh;
                case DeviceMaker.Kyocera:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Kyocera;
                case DeviceMaker.Oki:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Oki;
                case DeviceMaker.Samsung:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Samsung;
                case DeviceMaker.Xerox:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Xerox;
                case DeviceMaker.Toshiba:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Toshiba;
                case DeviceMaker.Dell:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Dell;
                case DeviceMaker.Other:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Other;
                default:
                    return BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Other;
            }
        }

        /// <summary>
        /// This is the inverse mapping; unknown enum values fall back to DeviceMaker.Other.
        /// </summary>
        private static DeviceMaker ConvertMakerNameEnumToDeviceMaker(
            BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum data)
        {
            switch (data)
            {
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Hp:
                    return DeviceMaker.Hp;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Lexmark:
                    return DeviceMaker.Lexmark;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Sharp:
                    return DeviceMaker.Sharp;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Epson:
                    return DeviceMaker.Epson;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Ricoh:
                    return DeviceMaker.Ricoh;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Kyocera:
                    return DeviceMaker.Kyocera;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Oki:
                    return DeviceMaker.Oki;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Samsung:
                    return DeviceMaker.Samsung;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Xerox:
                    return DeviceMaker.Xerox;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Toshiba:
                    return DeviceMaker.Toshiba;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Dell:
                    return DeviceMaker.Dell;
                case BelriRo.Data.OtherDeviceDefinitionData.OtherDeviceDefinitionData.MakerNameEnum.Other:
                    return DeviceMaker.Other;
                default:
                    return DeviceMaker.Other;
            }
        }
    }

}
