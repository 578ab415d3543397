/*
 * Checksum algorithm choices, each tagged with an EnumKeyValInfo key text such as md5, sha1 or
 * sha256.
 */
namespace BelriRo.Utils.APPLib.Ini
{
    public enum ChecksumType
    {
        [EnumKeyValInfo("")]
        None,
        [EnumKeyValInfo("md5")] Md5,

        [EnumKeyValInfo("sha1")]
        Sha1,

        [EnumKeyValInfo("sha256")]
        Sha256
    }
}
