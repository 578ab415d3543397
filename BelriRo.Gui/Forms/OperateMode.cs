/*
 * Two operation modes; Discover is 0 and thus the default.
 */
namespace BelriRo.Gui.Forms
{
    public enum OperateMode
    {
        Discover,
        Refresh,
    }
}
