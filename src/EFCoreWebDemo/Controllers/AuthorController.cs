using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using Helpers;

namespace EFCoreWebDemo.Controllers
{
    /// <summary>
    /// Controller class CRUDing up authors
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class AuthorController : Controller
    {
        /// <summary>
        /// List the saved authors as drop-down items beside the web form that creates one
        /// </summary>
        public ViewResult Index()
        {
            // The list is built before the context is disposed.
            using (EFCoreWebDemoContext context = new EFCoreWebDemoContext())
            {
                FSharpList<SelectListItem> items = SeqModule.ToList<SelectListItem>(SeqModule.Map<Author, SelectListItem>(new SelectItemClosures.AuthorToSelectItem(), context.Authors));
                return View(items);
            }
        }

        /// <summary>
        /// Create a new author based on the web form
        /// </summary>
        [HttpPost]
        public RedirectToActionResult Create([Bind("FirstName, LastName")] Author author)
        {
            // The form binds only FirstName and LastName, so AuthorId and Books keep their
            // defaults and the database assigns the key on save.
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            FSharpAsync<RedirectToActionResult> workflow = builder.Delay<RedirectToActionResult>(new AsyncActions.CreateAuthorWorkflow(this, author, builder));
            // This blocks the request thread until the save finishes, then returns the redirect to
            // Index.
            return FSharpAsync.RunSynchronously<RedirectToActionResult>(workflow, null, null);
        }
    }
}
