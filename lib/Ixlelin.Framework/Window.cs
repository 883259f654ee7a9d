/*
 * Builds one server-rendered HTML page for a screen. OnInit copies the posted request into the
 * form fields and the quick find. Render then writes the whole document from the parts given
 * through the Add methods and the properties. Every button calls the embedded ZZPost script, which
 * fills the event fields and submits the single form back to the request path, so each round trip
 * passes through OnInit again. Captions, the view status and the user's access right are worked
 * out once per Render and shared by the toolbar, messages, quick find and grid.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page: one form posting to itself with the hidden state, the toolbar, the quick find,
    /// the messages, the fields and the grid. Buttons fill the event fields and submit.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// When clear is true, ZZPost unchecks or empties every Txt_ field except the Txt_Quick_
        /// ones, then sets the three event fields and submits. If opts is not passed, it becomes an
        /// empty string. RefreshData ignores its arguments and posts DEFAULT in whatever status
        /// ZZVIEW_STATUS_CODE holds. ZZPage writes the page number into the field named after the
        /// grid plus _PAGE, e.g. Wxf_PAGE, and posts RETRIEVE; in VIEW.
        /// </summary>
        private const string Script = @"
function ZZPost(args, status, clear, opts) {
  var f = document.getElementById('ZZForm');
  if (clear) {
    for (var i = 0; i < f.elements.length; i++) {
      var e = f.elements[i];
      if (e.name && e.name.indexOf('Txt_') == 0 && e.name.indexOf('Txt_Quick_') != 0) { if (e.type == 'checkbox') e.checked = false; else e.value = ''; }
    }
  }
  f.ZZEventArgs.value = args; f.ZZEventStatus.value = status; f.ZZEventOpts.value = opts || '';
  f.submit();
}
function RefreshData(uget, mode, field) { ZZPost('DEFAULT', document.getElementById('ZZForm').ZZVIEW_STATUS_CODE.value, false); }
function ZZPage(grid, page) { document.getElementById(grid + '_PAGE').value = page; ZZPost('RETRIEVE;', 'VIEW', false); }
";
        private const string Style = "body{font-family:sans-serif;font-size:14px}th{text-align:left;font-weight:normal;color:#444}" +
            ".messages{color:#b00}.grid td,.grid th{border-bottom:1px solid #ddd;padding:2px 6px}.grid tr[onclick]{cursor:pointer}.pointer{background:#ffd}" +
            "input[readonly],textarea[readonly]{background:#eee;border:1px solid #ccc}.toolbar,.quickfind{margin:6px 0}";

        /// <summary>
        /// Starts as an empty set so Render can serialize it even when AddPanels is never called;
        /// the toolbar default lets the button loop run the same way.
        /// </summary>
        private WebPanels _Panels = new WebPanels();
        /// <summary>
        /// The lookup, form and grid stay null unless added, and Render skips each null part.
        /// </summary>
        private WebLookup _Lookup;
        private XForm _Form;
        private WebCellsPanel _Grid;
        private WebBTNS _ToolBar = new WebBTNS();
        /// <summary>
        /// Set by OnInit from the request path and used as the form action; it stays empty if
        /// Render runs without OnInit.
        /// </summary>
        private string _Path = "";

        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        /// <summary>
        /// Allowed reads LOGON_ID from the live entry under this key, and Render echoes the key in
        /// a hidden field.
        /// </summary>
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        /// <summary>
        /// An empty status is read as VIEW by Render, both for the page and for each button's own
        /// status.
        /// </summary>
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        public void AddPanels(WebPanels panels) { _Panels = panels; }
        public void AddLookUp(WebLookup lookup) { _Lookup = lookup; }
        public void AddWebForm(XForm form) { _Form = form; }
        public void AddWxfPanel(WebCellsPanel grid) { _Grid = grid; }
        public void AddToolBar(WebBTNS toolbar) { _ToolBar = toolbar; }

        /// <summary>
        /// Loads the posted values into the form's fields and the quick find.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest request = objHttpContext.Request;
            _Path = request.Path;
            if (_Form != null)
            {
                // A field absent from the post gets an empty string, so no component keeps a value
                // from before this request.
                foreach (AComponent component in _Form.Objects) component.Text = request[component.Name] ?? "";
            }
            if (_Lookup != null)
            {
                // Both the typed text and the chosen column are restored, so RenderLookup can show
                // them again and mark that option as selected.
                _Lookup.Text = request[WebLookup.TextName] ?? "";
                _Lookup.XWebOption.Text = request[_Lookup.XWebOption.Name] ?? "";
            }
        }

        public void Render(HtmlTextWriter writer)
        {
            ZZCaptions captions = new ZZCaptions();
            captions.DbName = DbName;
            captions.LoadCaption();
            string status = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;

            writer.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Html.Text(captions.Caption(UID_CODE, UID_CODE)) + "</title>");
            writer.Write("<style>" + Style + "</style><script>" + Script + "</script></head><body>");
            writer.Write("<h1>" + Html.Text(captions.Caption(UID_CODE, UID_CODE)) + "</h1>");
            writer.Write("<form id=\"ZZForm\" method=\"post\"" + Html.Attr("action", _Path) + ">");
            Html.Hidden(writer, "ZZLiveBlock", ZZLiveBlock);
            Html.Hidden(writer, "LOGON_LANG", LOGON_LANG);
            // The view status, stage, screen and query values are echoed from WindowsStatus so the
            // next post carries them back.
            foreach (string key in new[] { "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" }) Html.Hidden(writer, key, WindowsStatus[key]);
            Html.Hidden(writer, "IsPostBack", "1");
            // Always written empty, so a post carries only what the clicked button's script set.
            foreach (string key in new[] { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage" }) Html.Hidden(writer, key, "");
            Html.Hidden(writer, "ZZPanels", _Panels.Serialize());

            writer.Write("<div class=\"toolbar\">");
            // A button is written only when Html.InList accepts the page status against the
            // button's VIEW_STATUS_CODE, with an empty code counting as VIEW. Only EVENT_STATUS
            // ADDNEW passes clear as true, so only Add empties the typed fields before posting.
            foreach (VContexts button in _ToolBar.Buttons.Where(b => Html.InList(b.getValue("VIEW_STATUS_CODE") == "" ? "VIEW" : b.getValue("VIEW_STATUS_CODE"), status)))
            {
                writer.Write("<button type=\"button\"" + Html.Attr("id", "Btn_" + button.getValue("BTN_CODE"))
                    + Html.Attr("onclick", Html.Call("ZZPost", button.getValue("EVENT_ARGS"), button.getValue("EVENT_STATUS"), button.getValue("EVENT_STATUS") == "ADDNEW"))
                    + ">" + Html.Text(captions.Caption(UID_CODE, button.getValue("LABEL_ID"))) + "</button> ");
            }
            writer.Write("</div>");

            // Worked out once so the quick find's list and the grid follow the same answer.
            bool allowed = Allowed();
            if (_Lookup != null) RenderLookup(writer, captions, allowed);

            writer.Write("<ul class=\"messages\">");
            foreach (LogisticException exception in Exceptions)
            {
                // The message is labelled by the caption of the first field whose name ends in an
                // underscore plus the exception's Name, e.g. IV_NO matches Txt_ARVHDTM_IV_NO.
                // Without a match, the caption key is lbl_ plus the name, or the screen code
                // itself when the exception names the screen.
                AComponent field = _Form == null ? null : _Form.Objects.FirstOrDefault(c => c.Name.EndsWith("_" + exception.Name));
                string name = field != null ? field.Caption : captions.Caption(UID_CODE, exception.Name == UID_CODE ? UID_CODE : "lbl_" + exception.Name);
                // The raw keys go into data attributes. The visible text joins the name, the
                // captioned Logistic key and Refx, which is appended only when it differs from
                // Logistic.
                writer.Write("<li" + Html.Attr("data-field", exception.Name) + Html.Attr("data-key", exception.Logistic) + ">"
                    + Html.Text(name + " " + captions.Caption(UID_CODE, exception.Logistic) + (exception.Refx == exception.Logistic ? "" : " " + exception.Refx)) + "</li>");
            }
            writer.Write("</ul>");

            if (_Form != null) _Form.Render(writer, status, Trans);
            // The form is rendered whatever the right, but the grid only when Allowed is true.
            if (_Grid != null && allowed) _Grid.Render(writer, captions);
            writer.Write("</form></body></html>");
            writer.Flush();
        }

        private void RenderLookup(HtmlTextWriter writer, ZZCaptions captions, bool allowed)
        {
            WebOption option = _Lookup.XWebOption;
            writer.Write("<div class=\"quickfind\"><select" + Html.Attr("name", option.Name) + Html.Attr("id", option.Name) + ">");
            foreach (KeyValuePair<string, string> item in option.Options)
            {
                writer.Write("<option" + Html.Attr("value", item.Key) + (item.Key == option.Text ? " selected" : "") + ">" + Html.Text(item.Value) + "</option>");
            }
            writer.Write("</select> <input type=\"text\"" + Html.Attr("name", WebLookup.TextName) + Html.Attr("id", WebLookup.TextName)
                + Html.Attr("value", _Lookup.Text) + Html.Attr("list", WebLookup.TextName + "_list") + ">");
            if (allowed)
            {
                // The datalist is filled only for an allowed user, from the lookup's own
                // transaction or, when that is null, the window's.
                WebBrowser list = new WebBrowser();
                list.UGET_CODE = _Lookup.UGET_CODE;
                list.Render(writer, _Lookup.Trans ?? Trans, WebLookup.TextName + "_list");
            }
            // Posts RETRIEVE;LOOKUP in VIEW without clearing, so the typed fields and the search
            // text travel together.
            writer.Write(" <button type=\"button\" id=\"Btn_LOOKUP\"" + Html.Attr("onclick", Html.Call("ZZPost", "RETRIEVE;LOOKUP", "VIEW", false))
                + ">" + Html.Text(captions.Caption("lbl_Quick_Find")) + "</button></div>");
        }

        /// <summary>
        /// The grid and the quick find's list show only to a user signed in with the ACCESS right on the screen.
        /// </summary>
        private bool Allowed()
        {
            // The shared instance gets this window's DbName before the live block is read. The
            // LOGON_ID found there is checked for the ACCESS right on UID_CODE.
            XLiveManagement live = XLiveManagement.getInstance();
            live.DbName = DbName;
            ZZDocsPermission permission = new ZZDocsPermission();
            permission.Trans = Trans;
            return permission.AccessRight(UID_CODE, live[ZZLiveBlock].getValue("LOGON_ID"), "ACCESS");
        }
    }
}
