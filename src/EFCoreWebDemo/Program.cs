using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.FSharp.Core;
using Helpers;

namespace EFCoreWebDemo
{
    /// <summary>
    /// The main program chunk used by the runtime to launch the .Net Core
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Program
    {
        /// <summary>
        /// Code returned to the runtime once the host has stopped
        /// </summary>
        internal static int exitCode = 0;

        /// <summary>
        /// Builds the web host with the default settings and the Startup class
        /// </summary>
        public static IWebHostBuilder CreateWebHostBuilder(string[] args)
        {
            return WebHostBuilderExtensions.UseStartup<Startup>(WebHost.CreateDefaultBuilder(args));
        }

        /// <summary>
        /// First function to execute in the application
        /// </summary>
        [EntryPoint]
        public static int Main(string[] args)
        {
            // initState is reset to 0 before the host starts; the assignment also runs the
            // ProgramStartupState static constructor.
            ProgramStartupState.initState = 0;
            WebHostExtensions.Run(CreateWebHostBuilder(args).Build());
            // Run blocks until the host shuts down, so exitCode is only returned after the server
            // stops.
            return exitCode;
        }
    }
}
