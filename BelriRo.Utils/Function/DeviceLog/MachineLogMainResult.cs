/*
 * Gathers one run's outcome: a status per collection key, an SMTP result per key and one
 * other-error value, with queries that reduce these to error flags; the constructor starts with
 * empty maps and Success.
 */
using BelriRo.Utils.CommonLib.Smtp;
using System.Collections.Generic;
using System.Linq;

namespace BelriRo.Utils.Function.DeviceLog
{
    public class MachineLogMainResult
    {
        public Dictionary<string, MachineLogScenarioStatus> CollectionResult;
        public Dictionary<string, SmtpWrapperResult> SmtpResult;
        public MachineLogOtherError OtherResult;

        public MachineLogMainResult()
        {
            CollectionResult = new Dictionary<string, MachineLogScenarioStatus>();
            SmtpResult = new Dictionary<string, SmtpWrapperResult>();
            OtherResult = MachineLogOtherError.Success;
        }

        /// <summary>
        /// A status counts as an error here only when its value is below zero; with no entries, All
        /// returns true.
        /// </summary>
        public bool IsCollectionResultAllError()
        {
            return CollectionResult.All(kv => kv.Value < 0);
        }

        public bool ContainCollectionError()
        {
            // An empty collection counts as an error, so a run that collected nothing is flagged.
            if (CollectionResult.Count == 0) return true;
            else return CollectionResult.Any(kv => kv.Value != MachineLogScenarioStatus.Success);
        }

        public int CountCollectionError()
        {
            return CollectionResult.Count(kv => kv.Value != MachineLogScenarioStatus.Success);
        }

        public bool ContainSmtpError()
        {
            return SmtpResult.Any(kv => kv.Value != SmtpWrapperResult.Success);
        }

        public bool ContainOtherError()
        {
            return OtherResult != MachineLogOtherError.Success;
        }

        public bool ContainError()
        {
            // Evaluates left to right and stops at the first true check, so later checks run only
            // when earlier ones find nothing.
            return ContainCollectionError() || ContainSmtpError() || ContainOtherError();
        }
    }
}
