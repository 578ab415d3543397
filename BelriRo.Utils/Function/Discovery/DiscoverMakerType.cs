/*
 * Discovery maker scope: All (0), Brother (1) or Other (2).
 */
namespace BelriRo.Utils.Function.Discovery
{
    public enum DiscoverMakerType
    {
        All,

        Brother,

        Other
    }
}
