using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using EFCoreWebDemo;
using EFCoreWebDemo.Controllers;

namespace Helpers
{
    /// <summary>
    /// Holds the start-up state of the program module
    /// </summary>
    internal static class ProgramStartupState
    {
        internal static int initState;

        static ProgramStartupState()
        {
            // Reading Program.exitCode here makes Program's static state initialise before
            // initState is used. The value itself is not used.
            _ = EFCoreWebDemo.Program.exitCode;
        }
    }

    /// <summary>
    /// Routing set up for MVC
    /// </summary>
    internal static class RouteConfig
    {
        /// <summary>
        /// Maps the default controller/action/id route
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DefaultRouteMapper
        {
            public DefaultRouteMapper()
            {
            }

            internal void Invoke(IRouteBuilder routes)
            {
                // With these defaults, "/" goes to Home/Index, "/Author" to Author/Index, and id
                // is optional, as in "/Author/Edit/3".
                routes.MapRoute("default", "{controller=Home}/{action=Index}/{id?}");
            }
        }

        /// <summary>
        /// Turns endpoint routing off, so that MVC takes the route mapper above
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DisableEndpointRouting
        {
            /// <summary>
            /// Takes nothing: the closure captures no values
            /// </summary>
            public DisableEndpointRouting()
            {
            }

            /// <summary>
            /// Sets the option on the MVC options that AddMvc builds
            /// </summary>
            internal void Invoke(MvcOptions options)
            {
                options.EnableEndpointRouting = false;
            }
        }
    }

    /// <summary>
    /// Functions used to turn authors into drop-down list items
    /// </summary>
    internal static class SelectItemClosures
    {
        /// <summary>
        /// This wraps a string-to-string function and forwards each call unchanged.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncAdapter : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> innerFunc;

            internal StringFuncAdapter(FSharpFunc<string, string> innerFunc)
            {
                this.innerFunc = innerFunc;
            }

            public override string Invoke(string arg)
            {
                return innerFunc.Invoke(arg);
            }
        }

        [Serializable]
        internal sealed class CurriedStringFunc : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> innerFunc;

            internal CurriedStringFunc(FSharpFunc<string, FSharpFunc<string, string>> innerFunc)
            {
                this.innerFunc = innerFunc;
            }

            /// <summary>
            /// Applies the first argument, then wraps the partly applied function that comes back
            /// so the second argument can be passed in.
            /// </summary>
            public override FSharpFunc<string, string> Invoke(string arg)
            {
                FSharpFunc<string, string> next = innerFunc.Invoke(arg);
                return new StringFuncAdapter(next);
            }
        }

        [Serializable]
        internal sealed class AuthorToSelectItem : FSharpFunc<Author, SelectListItem>
        {
            internal AuthorToSelectItem()
            {
            }

            public override SelectListItem Invoke(Author author)
            {
                SelectListItem item = new SelectListItem();
                // The list value is the numeric key as text, for example "7", so it posts back as
                // the author's ID.
                item.Value = author.AuthorId.ToString();
                FSharpFunc<string, FSharpFunc<string, string>> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s %s"));
                // "%s %s" joins first and last name with one space, so "Jane" and "Doe" give "Jane
                // Doe".
                item.Text = FSharpFunc<string, string>.InvokeFast<string>(new CurriedStringFunc(format), author.FirstName, author.LastName);
                return item;
            }
        }
    }

    /// <summary>
    /// Steps of the asynchronous author creation workflow
    /// </summary>
    internal static class AsyncActions
    {
        /// <summary>
        /// Returns a redirect to the index page
        /// </summary>
        [Serializable]
        internal sealed class RedirectToIndexAsync : FSharpFunc<Unit, FSharpAsync<RedirectToActionResult>>
        {
            public AuthorController @this;
            public FSharpAsyncBuilder builder;

            /// <summary>
            /// Captures the values that the step uses when it is invoked
            /// </summary>
            internal RedirectToIndexAsync(AuthorController @this, FSharpAsyncBuilder builder)
            {
                this.@this = @this;
                this.builder = builder;
            }

            public override FSharpAsync<RedirectToActionResult> Invoke(Unit unit)
            {
                // This runs only after the save step has finished, so the redirect never comes
                // before the save.
                return builder.Return<RedirectToActionResult>(this.@this.RedirectToAction("Index"));
            }
        }

        /// <summary>
        /// Adds the author to the context and saves the changes
        /// </summary>
        [Serializable]
        internal sealed class SaveAuthorAsync : FSharpFunc<EFCoreWebDemoContext, FSharpAsync<RedirectToActionResult>>
        {
            public AuthorController @this;
            public Author author;
            public FSharpAsyncBuilder builder;

            /// <summary>
            /// Captures the values that the step uses when it is invoked
            /// </summary>
            internal SaveAuthorAsync(AuthorController @this, Author author, FSharpAsyncBuilder builder)
            {
                this.@this = @this;
                this.author = author;
                this.builder = builder;
            }

            public override FSharpAsync<RedirectToActionResult> Invoke(EFCoreWebDemoContext context)
            {
                // Add only tracks the author as new; nothing is written until SaveChangesAsync
                // completes.
                context.Add(author);
                // The count of rows saved is dropped; if the save throws, the workflow fails and
                // no redirect is returned.
                return builder.Bind<Unit, RedirectToActionResult>(FSharpAsync.Ignore<int>(FSharpAsync.AwaitTask<int>(context.SaveChangesAsync())), new RedirectToIndexAsync(this.@this, builder));
            }
        }

        /// <summary>
        /// Opens a data context for the duration of the save
        /// </summary>
        [Serializable]
        internal sealed class CreateAuthorWorkflow : FSharpFunc<Unit, FSharpAsync<RedirectToActionResult>>
        {
            public AuthorController @this;
            public Author author;
            public FSharpAsyncBuilder builder;

            /// <summary>
            /// Captures the values that the step uses when it is invoked
            /// </summary>
            internal CreateAuthorWorkflow(AuthorController @this, Author author, FSharpAsyncBuilder builder)
            {
                this.@this = @this;
                this.author = author;
                this.builder = builder;
            }

            public override FSharpAsync<RedirectToActionResult> Invoke(Unit unit)
            {
                // Using disposes the context when the workflow ends, whether the save succeeds or
                // throws. Each create gets its own new context.
                return builder.Using<EFCoreWebDemoContext, RedirectToActionResult>(new EFCoreWebDemoContext(), new SaveAuthorAsync(this.@this, author, builder));
            }
        }
    }
}
