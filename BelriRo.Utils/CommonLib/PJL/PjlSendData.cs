using System.Linq;
using System.Text;

namespace BelriRo.Utils.CommonLib.PJL
{
    /// <summary>
    /// Ready-made PJL jobs written to a USB printer. Each is framed as PjlUsbWrapper frames a
    /// query: universal exit and "@PJL", the command line, then the universal exit again.
    /// </summary>
    public static class PjlSendData
    {
        private const string Uel = "\x1b%-12345X";

        /// <summary>
        /// Start of a job up to the command word: UEL, "@PJL" line, then "@PJL ".
        /// </summary>
        public static readonly byte[] PjlPrefix = Encoding.ASCII.GetBytes(Uel + "@PJL\r\n@PJL ");

        /// <summary>
        /// End of the command line and of the job.
        /// </summary>
        public static readonly byte[] PjlSuffix = Encoding.ASCII.GetBytes("\r\n" + Uel + "\r\n");

        /// <summary>
        /// @PJL INFO STATUS; the reply carries CODE= (the status code).
        /// </summary>
        public static readonly byte[] PjlStatus = Job(PjlUtil.PjlId.Status);

        /// <summary>
        /// @PJL USTATUS BRDEVSTATUS = ON; the printer answers at once, and on every change, with
        /// "@PJL USTATUS BRDEVSTATUS" and a DEVICESTATUS= line (hrDeviceStatus value).
        /// </summary>
        public static readonly byte[] PjlNotifyBrDevStatus = Job(PjlUtil.PjlId.BrDevStatus);

        /// <summary>
        /// @PJL DINQUIRE SERIALNUMBER; the reply value is the serial number.
        /// </summary>
        public static readonly byte[] PjlSerialNumPrn = Job("DINQUIRE", "SERIALNUMBER");

        /// <summary>
        /// @PJL INFO BRMODELINFO; the reply lines include ENGINETYPE="LASER", "INK" or "COBRA".
        /// </summary>
        public static readonly byte[] PjlModelinfo = Job("INFO", "BRMODELINFO");

        /// <summary>
        /// @PJL INFO BRINFOMAINTENANCE; the reply value is the maintenance log in hex.
        /// </summary>
        public static readonly byte[] PjlBrinfomaintenance = Job(PjlUtil.PjlId.MentenaceInfo);

        private static byte[] Job(PjlUtil.PjlId id)
        {
            var command = PjlUtil.GetPjlCommand(id);
            return Job(command[0], command[1]);
        }

        private static byte[] Job(string command, string option)
        {
            // PjlPrefix and PjlSuffix are declared above, so they are set before the jobs.
            return PjlPrefix.Concat(Encoding.ASCII.GetBytes(command + " " + option)).Concat(PjlSuffix).ToArray();
        }
    }
}
