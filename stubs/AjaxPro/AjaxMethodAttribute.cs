// Stand-in for the AjaxPro library (AjaxPro.2.dll, Michael Schwarz's Ajax.NET Professional),
// written from this project's callers: only the members they use, with our own code.
// [AjaxMethod] marks the public methods that the handler (AjaxHandlerFactory) may run for a script.
using System;

namespace AjaxPro
{
    /// <summary>
    /// Marks a public method that pages may call from JavaScript once its type is registered
    /// with <see cref="Utility.RegisterTypeForAjax(Type)"/>. Only marked methods are run.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute()
        {
        }
    }
}
