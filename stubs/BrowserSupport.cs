// Stand-in for the host's browser control library BrimerelFisher.Xcalibur.BrowserSupport, which cannot be had:
// the interfaces through which a view model reaches the browser control.
using System;
using System.Threading.Tasks;

namespace BrimerelFisher.Xcalibur.BrowserSupport
{
    /// <summary>
    /// The result of a script function called in the browser.
    /// </summary>
    public class ScriptResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }

    /// <summary>
    /// A browser control holding a page.
    /// </summary>
    public interface IBrowserService
    {
        /// <summary>
        /// Makes an object's methods callable by the page under the given name.
        /// </summary>
        void RegisterAsyncJsObject(string name, object objectToBind);

        /// <summary>
        /// Calls a script function of the page with the given arguments.
        /// </summary>
        Task<ScriptResult> EvaluateScriptAsync(string methodName, params object[] args);
    }

    /// <summary>
    /// A view model that a browser control attaches to.
    /// </summary>
    public interface ISupportBrowserService
    {
        /// <summary>
        /// Gets the source of the browser's content.
        /// </summary>
        string Source { get; }

        /// <summary>
        /// Raised once the browser control has been set.
        /// </summary>
        event EventHandler<EventArgs> BrowserServiceSet;

        /// <summary>
        /// Hands the browser control to the view model.
        /// </summary>
        void SetBrowserService(IBrowserService browserService);
    }
}
