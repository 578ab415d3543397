namespace BelriRo.Utils.Function.Refresh
{
    public enum RefreshTarget
    {
        //Network Connect
        Network,

        //USB Connect to computer
        Usb,

        /// <summary>
        /// Both covers network and USB devices together.
        /// </summary>
        Both
    }
}
