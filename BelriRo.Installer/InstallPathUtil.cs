/*
 * Holds an install path string that is set once at construction and is read-only afterwards.
 */
namespace BelriRo.Installer
{
    public class InstallPathUtil
    {
        public string Path { get; }

        public InstallPathUtil(string path)
        {
            Path = path;
        }
    }
}
