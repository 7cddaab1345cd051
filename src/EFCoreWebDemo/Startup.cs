using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Core;
using System;
using System.Threading;

namespace EFCoreWebDemo
{
    /// <summary>
    /// Basic ASP.NET Core application startup class
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class Startup
    {
        internal IConfiguration configuration;
        internal int initState;

        /// <summary>
        /// Keeps the configuration that the host hands in and marks the class as initialised
        /// </summary>
        public Startup(IConfiguration configuration)
        {
            this.configuration = configuration;
            this.initState = 1;
        }

        /// <summary>
        /// This method gets called by the runtime. Use this method to add services to the container
        /// </summary>
        public void ConfigureServices(IServiceCollection services)
        {
            // initState must be at least 1 before any member here runs; otherwise FailInit throws
            // rather than use an uninitialised module.
            if (Volatile.Read(ref this.initState) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            services.AddMvc(new Action<MvcOptions>(new Helpers.RouteConfig.DisableEndpointRouting().Invoke)).SetCompatibilityVersion(CompatibilityVersion.Version_2_1);
        }

        /// <summary>
        /// This method gets called by the runtime. Use this method to configure the HTTP request pipeline
        /// </summary>
        public void Configure(IApplicationBuilder app, IHostingEnvironment env)
        {
            if (Volatile.Read(ref this.initState) < 1)
            {
                LanguagePrimitives.IntrinsicFunctions.FailInit();
            }
            // The developer page shows exception details and is only added in Development;
            // elsewhere errors go to /Home/Error and HSTS headers are sent.
            if (env.IsDevelopment())
            {
                app = DeveloperExceptionPageExtensions.UseDeveloperExceptionPage(app);
            }
            else
            {
                app = ExceptionHandlerExtensions.UseExceptionHandler(app, "/Home/Error");
                app = HstsBuilderExtensions.UseHsts(app);
            }
            // Redirection and static files come before MVC, so plain HTTP requests are redirected
            // and files are served before routing runs.
            app = HttpsPolicyBuilderExtensions.UseHttpsRedirection(app);
            app = StaticFileExtensions.UseStaticFiles(app);
            app = MvcApplicationBuilderExtensions.UseMvc(app, new Action<Microsoft.AspNetCore.Routing.IRouteBuilder>(new Helpers.RouteConfig.DefaultRouteMapper().Invoke));
        }

        /// <summary>
        /// Propery for storing configuration in
        /// </summary>
        public IConfiguration Configuration
        {
            get
            {
                // The same init check guards both the getter and the setter, so Configuration
                // cannot be read or written early.
                if (Volatile.Read(ref this.initState) < 1)
                {
                    LanguagePrimitives.IntrinsicFunctions.FailInit();
                }
                return this.configuration;
            }
            set
            {
                if (Volatile.Read(ref this.initState) < 1)
                {
                    LanguagePrimitives.IntrinsicFunctions.FailInit();
                }
                this.configuration = value;
            }
        }
    }
}
