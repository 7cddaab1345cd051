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
    public static partial class Program
    {
        /// <summary>
        /// First function to execute in the application
        /// </summary>
        [EntryPoint]
        public static int Main(string[] args)
        {
            // initState is reset to 0 before the host starts; the assignment also runs the
            // ExitCodeHolder static constructor.
            ExitCodeHolder.initState = 0;
            _ = ExitCodeHolder.initState;
            WebHostExtensions.Run(CreateWebHostBuilder(args).Build());
            // Run blocks until the host shuts down, so exitCode is only returned after the server
            // stops.
            return exitCode;
        }
    }
}
