/*
 * Holds integer ids for the toner, waste box and drum entries in replace-count data.
 */
namespace BelriRo.Utils.CommonLib.Mib
{
    public class BrInfoReplaceCountConst
    {
        public const int TonerInkBlackId = 160;
        public const int WasteBoxId = 135;
        public const int DrumId = 130;
    }
}
