// Stand-in for the AjaxPro library (AjaxPro.2.dll, Michael Schwarz's Ajax.NET Professional),
// written from this project's callers: only the members they use, with our own code.
// Utility.RegisterTypeForAjax writes, into the page being served, a small script that defines one
// JavaScript function per [AjaxMethod] method of the type; the functions post to AjaxHandlerFactory.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace AjaxPro
{
    /// <summary>
    /// Registers server types for calls from the page's JavaScript.
    /// </summary>
    public static class Utility
    {
        /// <summary>The header that carries the method name of a call.</summary>
        public const string MethodHeader = "X-AjaxPro-Method";

        // Shared by every registered type: AjaxPro.invoke(url, method, parameterNames, arguments).
        // The arguments go as a JSON object keyed by parameter name. A function after them is the
        // callback (asynchronous call, callback(res)); without one the call is synchronous and
        // returns res. res is { value: result, error: null or { Message: ... }, context: ... }.
        private const string CoreScript =
            "<script type=\"text/javascript\">\n" +
            "var AjaxPro = window.AjaxPro || {};\n" +
            "window.AjaxPro = AjaxPro;\n" +
            "AjaxPro.ns = function (name) {\n" +
            "    var o = window, p = name.split('.'), i;\n" +
            "    for (i = 0; i < p.length; i++) { o = o[p[i]] = o[p[i]] || {}; }\n" +
            "    return o;\n" +
            "};\n" +
            "AjaxPro.invoke = function (url, method, names, args) {\n" +
            "    var data = {}, i, cb = null, ctx = null, xhr = new XMLHttpRequest();\n" +
            "    for (i = 0; i < names.length; i++) { data[names[i]] = args[i] === undefined ? null : args[i]; }\n" +
            "    if (typeof args[names.length] === 'function') { cb = args[names.length]; ctx = args[names.length + 1]; }\n" +
            "    var result = function () {\n" +
            "        var res;\n" +
            "        try { res = JSON.parse(xhr.responseText); } catch (e) { res = null; }\n" +
            "        if (!res || typeof res !== 'object') { res = { value: null, error: { Message: 'HTTP ' + xhr.status + ' ' + xhr.statusText } }; }\n" +
            "        if (res.value === undefined) { res.value = null; }\n" +
            "        if (res.error === undefined) { res.error = null; }\n" +
            "        res.context = ctx;\n" +
            "        return res;\n" +
            "    };\n" +
            "    xhr.open('POST', url, cb !== null);\n" +
            "    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');\n" +
            "    xhr.setRequestHeader('" + MethodHeader + "', method);\n" +
            "    if (cb !== null) {\n" +
            "        xhr.onreadystatechange = function () { if (xhr.readyState === 4) { cb(result()); } };\n" +
            "        xhr.send(JSON.stringify(data));\n" +
            "        return xhr;\n" +
            "    }\n" +
            "    xhr.send(JSON.stringify(data));\n" +
            "    return result();\n" +
            "};\n" +
            "</script>\n";

        /// <summary>
        /// Adds to the page being served (HttpContext.Current's handler) a script that defines the
        /// JavaScript object named by the type's full name, with one function per [AjaxMethod] method.
        /// </summary>
        public static void RegisterTypeForAjax(Type type)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return;
            }
            Page page = context.CurrentHandler as Page ?? context.Handler as Page;
            if (page == null)
            {
                return;
            }
            RegisterTypeForAjax(type, page);
        }

        /// <summary>
        /// Adds the script for <paramref name="type"/> to <paramref name="page"/>.
        /// </summary>
        public static void RegisterTypeForAjax(Type type, Page page)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            ClientScriptManager cs = page.ClientScript;
            cs.RegisterClientScriptBlock(typeof(Utility), "AjaxPro.core", CoreScript, false);
            string key = "AjaxPro.type." + type.AssemblyQualifiedName;
            if (!cs.IsClientScriptBlockRegistered(typeof(Utility), key))
            {
                cs.RegisterClientScriptBlock(typeof(Utility), key, TypeScript(type, page), false);
            }
        }

        /// <summary>The handler URL of a type: ~/ajaxpro/FullName,AssemblyName.ashx.</summary>
        internal static string HandlerUrl(Type type, Page page)
        {
            string file = type.FullName + "," + type.Assembly.GetName().Name + ".ashx";
            return page.ResolveUrl("~/ajaxpro/" + HttpUtility.UrlPathEncode(file));
        }

        private static string TypeScript(Type type, Page page)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            StringBuilder sb = new StringBuilder();
            sb.Append("<script type=\"text/javascript\">\n(function () {\n");
            sb.Append("    var t = AjaxPro.ns(").Append(Js(json, type.FullName.Replace('+', '.'))).Append(");\n");
            sb.Append("    var u = ").Append(Js(json, HandlerUrl(type, page))).Append(";\n");
            HashSet<string> done = new HashSet<string>();
            foreach (MethodInfo m in AjaxHandler.AjaxMethods(type))
            {
                if (!done.Add(m.Name))
                {
                    continue;
                }
                List<string> names = new List<string>();
                foreach (ParameterInfo p in m.GetParameters())
                {
                    names.Add(p.Name);
                }
                sb.Append("    t[").Append(Js(json, m.Name)).Append("] = function () { return AjaxPro.invoke(u, ")
                    .Append(Js(json, m.Name)).Append(", ").Append(Js(json, names)).Append(", arguments); };\n");
            }
            sb.Append("})();\n</script>\n");
            return sb.ToString();
        }

        // A JSON literal that is also safe inside a <script> element.
        private static string Js(JavaScriptSerializer json, object value)
        {
            return json.Serialize(value).Replace("<", "\\u003c").Replace(">", "\\u003e");
        }
    }
}
