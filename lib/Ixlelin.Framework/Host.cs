using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Host.Common
{
    /// <summary>
    /// Base of a page action. Process dispatches ZZEventArgs, written "ACTION;CODE": RETRIEVE
    /// goes to OnRetrieve(CODE); DEFAULT, ADDNEW, UPDATE and DELETE to their handlers; any other
    /// action to OnUserDef(ACTION, CODE); an empty one to OnRetrieve("").
    /// </summary>
    public class BaseAction
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public virtual void OnInit(HttpContext objHttpContext) { }

        public virtual void Process()
        {
            string args = ZZEventArgs ?? "";
            int separator = args.IndexOf(';');
            string action = separator < 0 ? args : args.Substring(0, separator);
            string code = separator < 0 ? "" : args.Substring(separator + 1);
            switch (action)
            {
                case "":
                case "RETRIEVE": OnRetrieve(code); break;
                case "DEFAULT": OnDefault(); break;
                case "ADDNEW": OnAddNew(); break;
                case "UPDATE": OnUpdate(); break;
                case "DELETE": OnDelete(); break;
                default: OnUserDef(action, code); break;
            }
        }

        public virtual void Render(HtmlTextWriter objTextWriter) { }
        public virtual void OnRetrieve(string cDefined_Code) { }
        public virtual void OnDefault() { }
        public virtual void OnUpdate() { }
        public virtual void OnAddNew() { }
        public virtual void OnDelete() { }
        public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
    }

    /// <summary>
    /// The HTTP handler that web.config maps to *.aspx: NAME.aspx creates the page action
    /// Ixlelin.UserPanel.NAMEUI, then runs OnInit, Process and Render.
    /// </summary>
    public class ActionHandler : IHttpHandler
    {
        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            string page = Path.GetFileNameWithoutExtension(context.Request.Path ?? "");
            Type type = Regex.IsMatch(page, "^[A-Za-z0-9]+$")
                ? Type.GetType("Ixlelin.UserPanel." + page + "UI, Ixlelin.UserPanel") : null;
            if (type == null || !typeof(BaseAction).IsAssignableFrom(type))
            {
                context.Response.StatusCode = 404;
                context.Response.Write("No such page");
                return;
            }
            BaseAction action = (BaseAction)Activator.CreateInstance(type);
            action.OnInit(context);
            action.Process();
            action.Render(new HtmlTextWriter(context.Response.Output));
        }
    }
}

namespace Ixlelin.LogisticObject
{
    /// <summary>
    /// Splits "name=value" pairs joined by Separator (each pair Base64 when DecodeBase64, as in
    /// a grid row's PK_DATA); a missing name reads as "".
    /// </summary>
    public class Spliter
    {
        private readonly string _Text;
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string text)
        {
            _Text = text ?? "";
        }

        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public void Split()
        {
            _Values.Clear();
            foreach (string part in _Text.Split(Separator).Where(p => p != ""))
            {
                string pair = part;
                if (DecodeBase64)
                {
                    try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(part)); }
                    catch (FormatException) { continue; }
                }
                int separator = pair.IndexOf(Separatorb);
                if (separator > 0) _Values[pair.Substring(0, separator)] = pair.Substring(separator + 1);
            }
        }

        public string this[string name]
        {
            get { string value; return _Values.TryGetValue(name, out value) ? value : ""; }
        }
    }
}
