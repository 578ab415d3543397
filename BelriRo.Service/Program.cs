using System.Runtime.CompilerServices;
using System.ServiceProcess;

[assembly: InternalsVisibleTo("BelriRo.Tests")]

namespace BelriRo.Service
{
    internal static class Program
    {
        /// <summary>
        /// The service's entry point: the service control manager (or mono-service) runs it.
        /// </summary>
        private static void Main()
        {
            ServiceBase.Run(new BelriRoService());
        }
    }
}
