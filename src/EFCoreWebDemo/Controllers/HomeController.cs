using Microsoft.AspNetCore.Mvc;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;

namespace EFCoreWebDemo.Controllers
{
    /// <summary>
    /// A controller with methods serving a number of static pages
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class HomeController : Controller
    {
        /// <summary>
        /// The start page, linking to the other pages
        /// </summary>
        public ViewResult Index()
        {
            return View();
        }

        /// <summary>
        /// A page showing the "About" content
        /// </summary>
        public ViewResult About()
        {
            // The view reads this entry under the "Message" key, so the key must match the one the
            // view uses.
            base.ViewData["Message"] = "Your application description page.";
            return View();
        }

        /// <summary>
        /// A page showing the contact details for the site
        /// </summary>
        public ViewResult Contact()
        {
            // Same "Message" key as About, so both pages can share the same view markup for it.
            base.ViewData["Message"] = "Your contact page.";
            return View();
        }

        /// <summary>
        /// The page shown when a request fails, with the ID of that request
        /// </summary>
        public ViewResult Error()
        {
            ErrorViewModel model = new ErrorViewModel();
            Activity current = Activity.Current;
            model.RequestId = (current != null) ? current.Id : base.HttpContext.TraceIdentifier;
            model.ShowRequestId = !string.IsNullOrEmpty(model.RequestId);
            return View(model);
        }
    }
}
