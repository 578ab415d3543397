/*
 * Collects the outcome of one device-status run: a collection status per key, an SMTP result per
 * key and one other-result value, along with queries that report whether anything failed.
 * AppStatusConst supplies the application-status strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Smtp = BelriRo.Utils.CommonLib.Smtp;

namespace BelriRo.Utils.Function.DeviceStatus
{
    //
    // execute result
    //
    public class AppStatusConst
    {
        public const String Init = "AppStatus.Init";
        public const String Stable = "AppStatus.Stable";
        public const String Error = "AppStatus.Error";
        public const String NearEnded = "AppStatus.NearEnded";
        public const String Ended = "AppStatus.Ended";
        public const String EndedThroughNearEnded = "AppStatus.EndedThroughNearEnded";
        public const String Stopped = "AppStatus.Stopped";
        public const String StoppedThroughEnded = "AppStatus.StoppedThroughEnded";
        public const String Unknown = "AppStatus.Unknown";
    }

    public class DeviceStatusMainResult
    {
        public Dictionary<String, DeviceStatusScenarioStatus> CollectionResult;
        public Dictionary<String, Smtp.SmtpWrapperResult> SmtpResult;
        public DeviceStatusOtherResult OtherResult;

        /// <summary>
        /// A new result starts with empty result maps and OtherResult set to Success, so
        /// ContainError on a fresh object is true only because ContainCollectionError treats an
        /// empty collection map as a failure.
        /// </summary>
        public DeviceStatusMainResult()
        {
            CollectionResult = new Dictionary<string, DeviceStatusScenarioStatus>();
            SmtpResult = new Dictionary<string, Smtp.SmtpWrapperResult>();
            OtherResult = DeviceStatusOtherResult.Success;
        }

        /// <summary>
        /// All returns true for an empty dictionary, so with no collection results this also
        /// returns true.
        /// </summary>
        public bool IsCollectionResultAllError()
        {
            return CollectionResult.All(kv => kv.Value != DeviceStatusScenarioStatus.Success);
        }

        /// <summary>
        /// Unlike ContainSmtpError, this treats an empty collection map as an error.
        /// </summary>
        public bool ContainCollectionError()
        {
            if (CollectionResult.Any() == false)
            {
                return true;
            }
            return CollectionResult.Any(kv => kv.Value != DeviceStatusScenarioStatus.Success);
        }

        public int CountCollectionError()
        {
            return CollectionResult.Count(kv => kv.Value != DeviceStatusScenarioStatus.Success);
        }


        /// <summary>
        /// An empty SMTP map means no error.
        /// </summary>
        public bool ContainSmtpError()
        {
            return SmtpResult.Any(kv => kv.Value != Smtp.SmtpWrapperResult.Success);
        }

        public bool ContainOtherError()
        {
            return OtherResult != DeviceStatusOtherResult.Success;
        }
        

        public bool ContainError()
        {
            return ContainCollectionError() || ContainSmtpError() || ContainOtherError();
        }
    }
}
