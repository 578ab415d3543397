/*
 * Rewrites device status values using thresholds configured per model. The constructor builds a
 * lookup keyed by lower-cased model name, with a section that lists no model as the fallback.
 * ConvertDeviceStatus picks the model's thresholds or that fallback and applies each
 * PartsThreshold to a copy of the status dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelriRo.Utils.APPLib.Ini;

namespace BelriRo.Utils.Function.DeviceStatus
{
    public class StatusThreshold
    {
        /// <summary>
        /// Keys are lower-cased model names. When a model appears in several sections, the first
        /// section wins.
        /// </summary>
        private readonly Dictionary<string, StatusThresholdData> _models = new Dictionary<string, StatusThresholdData>();
        private StatusThresholdData DefaultThreshold { get; }

        public bool Enable { get; }

        public StatusThreshold(List<ConfigurationSectionDeviceStatusThreshold> configStatusThresholds)
        {
            // An empty list leaves Enable false, so ConvertDeviceStatus returns its input
            // unchanged.
            if (configStatusThresholds.Count == 0)
            {
                return;
            }

            Enable = true;

            foreach (var configStatusThreshold in configStatusThresholds)
            {
                // section without model is the default threshold
                if (!configStatusThreshold.Model.Any())
                {
                    // If several sections list no model, the last one becomes the default.
                    DefaultThreshold = new StatusThresholdData(configStatusThreshold);
                }

                foreach (var model in configStatusThreshold.Model)
                {
                    if (!_models.ContainsKey(model.ToLower()))
                    {
                        _models.Add(model.ToLower(), new StatusThresholdData(configStatusThreshold));
                    }
                }
            }
        }

        private StatusThresholdData GetThreshold(string modelname)
        {
            // The lookup is case-insensitive through ToLower. An unknown model falls back to
            // DefaultThreshold, which is null when no section lacked a model.
            if (_models.ContainsKey(modelname.ToLower()))
            {
                return _models[modelname.ToLower()];
            }
            else
            {
                return DefaultThreshold;
            }
        }

        public Dictionary<string, string> ConvertDeviceStatus(string modelname, Dictionary<string, string> deviceRawStatus)
        {
            // ignore if disable
            if(Enable == false)
            {
                return deviceRawStatus;
            }

            var devThreshold = GetThreshold(modelname);

            // ignore if there is no right threshold
            if (devThreshold == null)
            {
                return deviceRawStatus;
            }

            // Works on a copy, so the caller's dictionary is left unchanged.
            var newDeviceStatus = new Dictionary<string, string>(deviceRawStatus);

            //　get list of partsthreshold in the PartsThreshold type of property.
            var partsThresholds = typeof(StatusThresholdData).GetProperties()
                .Where(x => x.PropertyType == typeof(PartsThreshold))
                .Select(x => x.GetValue(devThreshold) as PartsThreshold)
                .ToList();

            // convert status
            foreach (var partsThreshold in partsThresholds)
            {
                // Every PartsThreshold-typed property of the chosen thresholds is applied in turn.
                // Each one reads the copy as already changed by earlier ones, and the order comes
                // from reflection rather than from declaration.
                if (partsThreshold.CheckCondition(newDeviceStatus))
                {
                    newDeviceStatus[partsThreshold.StatusDicKey] = partsThreshold.ConvertStatus(newDeviceStatus[partsThreshold.StatusDicKey], newDeviceStatus[partsThreshold.StatusRemainDicKey]);
                }
            }

            return newDeviceStatus;
        }
    }
}
