using System;
using Microsoft.FSharp.Core;

namespace EFCoreWebDemo
{
    /// <summary>
    /// Error page viewmodel
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class ErrorViewModel
    {
        /// <summary>
        /// Both fields start at their defaults, null and false, so the ID stays hidden until a
        /// caller sets it.
        /// </summary>
        internal string requestId;
        internal bool showRequestId;

        /// <summary>
        /// Unique ID of request to track throughout logs
        /// </summary>
        public string RequestId
        {
            get
            {
                return this.requestId;
            }
            set
            {
                this.requestId = value;
            }
        }

        /// <summary>
        /// Whether to show the request ID on the page
        /// </summary>
        public bool ShowRequestId
        {
            get
            {
                return this.showRequestId;
            }
            set
            {
                this.showRequestId = value;
            }
        }
    }
}
