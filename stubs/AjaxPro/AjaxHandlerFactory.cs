// Stand-in for the AjaxPro library (AjaxPro.2.dll, Michael Schwarz's Ajax.NET Professional),
// written from this project's callers: only the members they use, with our own code.
// AjaxHandlerFactory answers the calls that the script of Utility.RegisterTypeForAjax makes:
// web.config maps it with <add verb="POST,GET" path="ajaxpro/*.ashx" type="AjaxPro.AjaxHandlerFactory, AjaxPro.2" />.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.SessionState;

namespace AjaxPro
{
    /// <summary>
    /// Handler factory for ajaxpro/*.ashx: hands each request to an <see cref="AjaxHandler"/>.
    /// </summary>
    public class AjaxHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            return new AjaxHandler();
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
        }
    }

    /// <summary>
    /// Runs one [AjaxMethod] method. The request is POST ajaxpro/{Type.FullName},{AssemblyName}.ashx
    /// with the method name in the X-AjaxPro-Method header and the arguments as a JSON object keyed by
    /// parameter name (or a JSON array in parameter order). The answer is {"value":...,"error":null}
    /// or {"value":null,"error":{"Message":...,"Type":...}}.
    /// </summary>
    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentEncoding = Encoding.UTF8;
            response.Cache.SetCacheability(HttpCacheability.NoCache);

            JavaScriptSerializer json = new JavaScriptSerializer();
            json.MaxJsonLength = int.MaxValue;
            json.RecursionLimit = 1000;

            Dictionary<string, object> answer = new Dictionary<string, object>();
            try
            {
                answer["value"] = Prepare(Invoke(context, json));
                answer["error"] = null;
            }
            catch (Exception ex)
            {
                while ((ex is TargetInvocationException || ex is HttpUnhandledException) && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                AjaxRequestException bad = ex as AjaxRequestException;
                if (bad != null)
                {
                    response.StatusCode = bad.StatusCode;
                }
                Dictionary<string, object> error = new Dictionary<string, object>();
                error["Message"] = ex.Message;
                error["Type"] = ex.GetType().FullName;
                answer["value"] = null;
                answer["error"] = error;
            }
            response.Write(json.Serialize(answer));
        }

        /// <summary>The public methods of a type that carry [AjaxMethod].</summary>
        internal static List<MethodInfo> AjaxMethods(Type type)
        {
            List<MethodInfo> list = new List<MethodInfo>();
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (m.IsDefined(typeof(AjaxMethodAttribute), true) && !m.IsGenericMethodDefinition)
                {
                    list.Add(m);
                }
            }
            return list;
        }

        private static object Invoke(HttpContext context, JavaScriptSerializer json)
        {
            HttpRequest request = context.Request;

            // ajaxpro/Namespace.Type,Assembly.ashx
            string file = Path.GetFileNameWithoutExtension(request.FilePath);
            int comma = file.IndexOf(',');
            string typeName = (comma < 0 ? file : file.Substring(0, comma)).Trim();
            string assemblyName = comma < 0 ? null : file.Substring(comma + 1).Trim();
            Type type = FindType(typeName, assemblyName);
            if (type == null || !type.IsPublic && !type.IsNestedPublic)
            {
                throw new AjaxRequestException(404, "Type not found: " + file);
            }

            string methodName = request.Headers[Utility.MethodHeader];
            if (string.IsNullOrEmpty(methodName))
            {
                methodName = request.QueryString["method"];
            }
            if (string.IsNullOrEmpty(methodName))
            {
                throw new AjaxRequestException(400, "No method named (header " + Utility.MethodHeader + ").");
            }

            object args = null;
            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            if (body.Trim().Length > 0)
            {
                try
                {
                    args = json.DeserializeObject(body);
                }
                catch (Exception ex)
                {
                    throw new AjaxRequestException(400, "Arguments are not JSON: " + ex.Message);
                }
            }
            IDictionary<string, object> named = args as IDictionary<string, object>;
            object[] positional = args as object[];
            int count = named != null ? named.Count : positional != null ? positional.Length : 0;

            MethodInfo method = null;
            foreach (MethodInfo m in AjaxMethods(type))
            {
                if (m.Name != methodName)
                {
                    continue;
                }
                if (method == null || m.GetParameters().Length == count)
                {
                    method = m;
                }
            }
            if (method == null)
            {
                throw new AjaxRequestException(403, "No [AjaxMethod] " + methodName + " on " + type.FullName + ".");
            }

            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object raw = null;
                if (named != null)
                {
                    named.TryGetValue(parameters[i].Name, out raw);
                }
                else if (positional != null && i < positional.Length)
                {
                    raw = positional[i];
                }
                values[i] = Convert(json, raw, parameters[i].ParameterType);
            }

            object target = null;
            if (!method.IsStatic)
            {
                if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                {
                    throw new AjaxRequestException(500, type.FullName + " has no public parameterless constructor.");
                }
                target = Activator.CreateInstance(type);
            }
            return method.Invoke(target, values);
        }

        private static Type FindType(string typeName, string assemblyName)
        {
            if (typeName.Length == 0)
            {
                return null;
            }
            Type type = null;
            if (!string.IsNullOrEmpty(assemblyName))
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase))
                    {
                        type = a.GetType(typeName, false);
                        if (type != null)
                        {
                            return type;
                        }
                    }
                }
                try
                {
                    type = Type.GetType(typeName + ", " + assemblyName, false);
                }
                catch (Exception)
                {
                    type = null;
                }
                if (type != null)
                {
                    return type;
                }
            }
            try
            {
                return BuildManager.GetType(typeName, false);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // A JSON value (string, number, bool, null, Dictionary, object[]) to a parameter's type;
        // object parameters take the JSON value as it is.
        private static object Convert(JavaScriptSerializer json, object raw, Type target)
        {
            if (target == typeof(object))
            {
                return raw;
            }
            if (raw == null)
            {
                return target.IsValueType && Nullable.GetUnderlyingType(target) == null ? Activator.CreateInstance(target) : null;
            }
            if (target.IsInstanceOfType(raw))
            {
                return raw;
            }
            Type plain = Nullable.GetUnderlyingType(target) ?? target;
            if (plain == typeof(string))
            {
                return System.Convert.ToString(raw, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (plain.IsEnum)
            {
                return raw is string ? Enum.Parse(plain, (string)raw, true) : Enum.ToObject(plain, raw);
            }
            if (raw is string && plain == typeof(Guid))
            {
                return new Guid((string)raw);
            }
            if (raw is string || raw.GetType().IsPrimitive || raw is decimal)
            {
                if (typeof(IConvertible).IsAssignableFrom(plain))
                {
                    return System.Convert.ChangeType(raw, plain, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            return json.ConvertToType(raw, target);
        }

        // Shapes a result for JavaScriptSerializer: a DataTable or DataView as an array of row objects,
        // a DataSet as an object of tables, a DataRow as an object, DBNull as null.
        private static object Prepare(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            if (value is string || value.GetType().IsPrimitive || value is decimal || value is DateTime || value is Guid || value is Enum)
            {
                return value;
            }
            DataSet ds = value as DataSet;
            if (ds != null)
            {
                Dictionary<string, object> tables = new Dictionary<string, object>();
                foreach (DataTable t in ds.Tables)
                {
                    tables[t.TableName] = Prepare(t);
                }
                return tables;
            }
            DataTable table = value as DataTable;
            if (table != null)
            {
                List<object> rows = new List<object>();
                foreach (DataRow row in table.Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        rows.Add(Prepare(row));
                    }
                }
                return rows;
            }
            DataView view = value as DataView;
            if (view != null)
            {
                List<object> rows = new List<object>();
                foreach (DataRowView rv in view)
                {
                    rows.Add(Prepare(rv.Row));
                }
                return rows;
            }
            DataRow dr = value as DataRow;
            if (dr != null)
            {
                Dictionary<string, object> o = new Dictionary<string, object>();
                foreach (DataColumn c in dr.Table.Columns)
                {
                    o[c.ColumnName] = Prepare(dr[c]);
                }
                return o;
            }
            IDictionary dict = value as IDictionary;
            if (dict != null)
            {
                Dictionary<string, object> o = new Dictionary<string, object>();
                foreach (DictionaryEntry e in dict)
                {
                    o[System.Convert.ToString(e.Key, System.Globalization.CultureInfo.InvariantCulture)] = Prepare(e.Value);
                }
                return o;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                List<object> items = new List<object>();
                foreach (object item in list)
                {
                    items.Add(Prepare(item));
                }
                return items;
            }
            return value;
        }
    }

    // A call that the handler refuses (unknown type, no such [AjaxMethod], ...), with its HTTP status.
    internal class AjaxRequestException : Exception
    {
        public AjaxRequestException(int statusCode, string message)
            : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }
}
