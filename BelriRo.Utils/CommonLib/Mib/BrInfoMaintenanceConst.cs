/*
 * Holds integer ids for maintenance items. All except WasteTankId also appear in
 * LogMibParser.StatusSet, so they can key the dictionary that ConvertStatus returns.
 */
namespace BelriRo.Utils.CommonLib.Mib
{
    public class BrInfoMaintenanceConst
    {
        public const int TonerInkBlackId = 49;
        public const int BeltId = 104;
        public const int PfKit1Id = 53;
        public const int DrumId = 99;
        public const int WasteBoxId = 85;
        public const int FuserId = 84;
        public const int LaserId = 103;
        public const int WasteTankId = 205;
    }
}
