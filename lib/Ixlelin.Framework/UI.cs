/*
 * Renders form screens as HTML written to an HtmlTextWriter. XForm lays out AComponent fields in
 * tables, with each subclass writing its own input, and WebCellsPanel pages the rows of a stored
 * query into a clickable grid. Whether a field is editable comes from testing the view status
 * against the field's STATUS_CODE list, which AddXDepend can overwrite. Every attribute and text
 * value goes through the Html helpers, which encode it. State survives between requests in hidden
 * inputs: the grid page number, and the serialized WebPanels that dbTab.Create rebuilds.
 * WebCellsPanel needs OnInit, Process and Render called in that order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Helpers for every renderer here. Attr and Text format with the invariant culture, so 1.5
    /// renders as 1.5 whatever the server locale, and a null value becomes empty.
    /// </summary>
    internal static class Html
    {
        public static string Attr(string name, object value)
        {
            // Returns the attribute with a leading space so it can be appended after a tag name;
            // Attr("size", 20) gives size="20".
            return " " + name + "=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "") + "\"";
        }

        public static string Text(object value)
        {
            return HttpUtility.HtmlEncode(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
        }

        /// <summary>
        /// A call of one of the page's script functions, its arguments as script strings.
        /// </summary>
        public static string Call(string function, params object[] args)
        {
            // Booleans become the script literals true and false, and everything else a
            // single-quoted, script-escaped string: Call("ZZPost", "RETRIEVE;PICKUP", false) gives
            // ZZPost('RETRIEVE;PICKUP',false). Callers still wrap the result in Attr, which
            // encodes it for HTML.
            return function + "(" + string.Join(",", args.Select(a => a is bool ? a.ToString().ToLowerInvariant() : "'" + HttpUtility.JavaScriptStringEncode(Convert.ToString(a)) + "'")) + ")";
        }

        /// <summary>
        /// Whether a status is in a list such as "ADDNEW,UPDATE"; an empty status counts as VIEW.
        /// </summary>
        public static bool InList(string list, string status)
        {
            // Entries are split on commas and semicolons and trimmed, and matching is
            // case-sensitive: "ADDNEW, UPDATE" contains UPDATE but not update. A null list matches
            // nothing.
            return (list ?? "").Split(',', ';').Select(s => s.Trim()).Contains(string.IsNullOrEmpty(status) ? "VIEW" : status);
        }

        public static void Hidden(HtmlTextWriter writer, string name, string value)
        {
            // Name and id are the same value, so the value posts under the component's name.
            writer.Write("<input type=\"hidden\"" + Attr("name", name) + Attr("id", name) + Attr("value", value) + ">");
        }
    }

    /// <summary>
    /// A field of a form. It is editable when the view status is in its STATUS_CODE list,
    /// otherwise a read-only input that still posts its value; STATUS_CODE HIDDEN makes it a
    /// hidden input.
    /// </summary>
    public class AComponent
    {
        /// <summary>
        /// Serves as both name and id of the input, so it is the key the value posts under and what
        /// AddXDepend matches.
        /// </summary>
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        /// <summary>
        /// Becomes size, or cols for a memo, only when positive.
        /// </summary>
        public int Length { get; set; }
        public int Height { get; set; }
        /// <summary>
        /// Digits after the point; only WebFloatBox reads it.
        /// </summary>
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; } = "";
        public bool Compulsory { get; set; }
        public string Caption { get; set; } = "";
        /// <summary>
        /// Counts label-value pairs: RenderTable gives the value cell colspan COLSPAN*2-1, so 2
        /// gives 3 and covers the next pair's label as well.
        /// </summary>
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        /// <summary>
        /// Read only when NEW_LINE starts a row; that row then gets the reveal class.
        /// </summary>
        public bool LINE_REVEAL { get; set; }
        /// <summary>
        /// Put into the onchange attribute, and only when the field is editable.
        /// </summary>
        public string OnBlurEvents { get; set; } = "";

        /// <summary>
        /// Hidden when HIDDEN is one of the STATUS_CODE entries, whatever the view status;
        /// WebHideBox overrides this to hide always.
        /// </summary>
        internal virtual bool Hidden { get { return Html.InList(STATUS_CODE, "HIDDEN"); } }

        internal virtual void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            RenderBox(writer, "text", Text, editable, "");
        }

        protected void RenderBox(HtmlTextWriter writer, string type, string value, bool editable, string extra)
        {
            // A read-only field keeps its value so it still posts, but loses its onchange script.
            // extra is appended raw, so callers pass fixed text or text built with Html.Attr.
            writer.Write("<input" + Html.Attr("type", type) + Html.Attr("name", Name) + Html.Attr("id", Name) + Html.Attr("value", value)
                + (Length > 0 ? Html.Attr("size", Length) : "") + (Compulsory ? " class=\"compulsory\"" : "")
                + (editable ? (OnBlurEvents != "" ? Html.Attr("onchange", OnBlurEvents) : "") : " readonly") + extra + ">");
        }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; }
        public string UGET_CODE { get; set; } = "";

        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            // The pick list is rendered only for an editable field that has a Browser, and it runs
            // the Browser's query on each render.
            bool pick = editable && Browser != null;
            // The list attribute ties the input to the datalist written right after it, whose id
            // is Name_list.
            RenderBox(writer, "text", Text, editable, pick ? Html.Attr("list", Name + "_list") : "");
            if (pick) Browser.Render(writer, trans, Name + "_list");
        }
    }

    public class WebDateBox : AComponent
    {
        public string Title { get; set; } = "";

        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            // An input of type date takes its value in the yyyy-mm-dd form of the HTML standard;
            // Text is passed unchanged.
            RenderBox(writer, "date", Text, editable, Html.Attr("title", Title));
        }
    }

    public class WebFloatBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            decimal value;
            // Text that parses with the invariant culture is reformatted to Decimal_Point places:
            // "1,234.5" with 2 becomes "1234.50", since the F format writes no group separator.
            // Text that does not parse is shown unchanged.
            string text = decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out value)
                ? value.ToString("F" + Decimal_Point, CultureInfo.InvariantCulture) : Text;
            RenderBox(writer, "text", text, editable, " inputmode=\"decimal\"");
        }
    }

    public class WebMemoBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            // At least two rows whatever Height says; the text is encoded inside the element, and
            // readonly still lets it post.
            writer.Write("<textarea" + Html.Attr("name", Name) + Html.Attr("id", Name) + Html.Attr("rows", Math.Max(Height, 2))
                + (Length > 0 ? Html.Attr("cols", Length) : "") + (editable ? "" : " readonly") + ">" + Html.Text(Text) + "</textarea>");
        }
    }

    public class WebCheckBox : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            bool on = VContexts.IsTrue(Text);
            // A checked box posts Y and an unchecked one posts nothing. A read-only box is not
            // disabled, which would stop it posting; instead it cancels clicks with return false.
            writer.Write("<input type=\"checkbox\" value=\"Y\"" + Html.Attr("name", Name) + Html.Attr("id", Name)
                + (on ? " checked" : "") + (editable ? "" : " onclick=\"return false\"") + ">");
        }
    }

    public class WebHideBox : AComponent
    {
        /// <summary>
        /// Always written as a hidden input before the table, so its STATUS_CODE has no effect.
        /// </summary>
        internal override bool Hidden { get { return true; } }
    }

    /// <summary>
    /// A label with its value, shown and not posted.
    /// </summary>
    public class WebCaption : AComponent
    {
        internal override void RenderInput(HtmlTextWriter writer, bool editable, StreamContext trans)
        {
            // Carries no name attribute, so nothing posts; only the id is set.
            writer.Write("<span" + Html.Attr("id", Name) + ">" + Html.Text(Text) + "</span>");
        }
    }

    /// <summary>
    /// The codes to pick from for a field: a datalist of the ACTIVE_FIELD column of stored
    /// query UGET_CODE, each labelled with the row's other columns.
    /// </summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";

        internal void Render(HtmlTextWriter writer, StreamContext trans, string id)
        {
            // The stored query is loaded with trans, and Make must build it before its SQL and
            // column mappings are read.
            ZZSQLStatement statement = new ZZSQLStatement();
            statement.Trans = trans;
            statement.Process(UGET_CODE);
            ZZQLite query = statement.oZZQLite;
            query.Make();
            // ACTIVE_FIELD is compared with TABLE.COLUMN of each mapping, ignoring case; when
            // nothing matches, FindIndex gives -1 and Max turns it into 0, the first column.
            int active = Math.Max(0, query.AttributeMappings.FindIndex(m => string.Equals(m.TableName + "." + m.ColumnName, ACTIVE_FIELD, StringComparison.OrdinalIgnoreCase)));
            QueryRows rows = new QueryRows(trans);
            rows.CommandText = query.SQLStatement;
            rows.Open();
            writer.Write("<datalist" + Html.Attr("id", id) + ">");
            for (; !rows.EOF; rows.MoveNext())
            {
                // The label joins every column except the active one with spaces: columns code,
                // name and city with active 0 give "name city".
                string label = string.Join(" ", Enumerable.Range(0, rows.Columns.Length).Where(i => i != active).Select(i => Convert.ToString(rows[i], CultureInfo.InvariantCulture)));
                // The option value is the active column, so picking an option puts that code in
                // the input.
                writer.Write("<option" + Html.Attr("value", rows[active]) + ">" + Html.Text(label) + "</option>");
            }
            rows.Close();
            writer.Write("</datalist>");
        }
    }

    /// <summary>
    /// The fields of a screen laid out by Index: NEW_LINE starts a row, COLSPAN widens the
    /// value cell. AuthObject adds the security and audit captions below them.
    /// </summary>
    public class XForm
    {
        /// <summary>
        /// _Objects holds the fields and _Auths the captions added by AuthObject; only _Objects are
        /// sorted and can be hidden.
        /// </summary>
        private readonly List<AComponent> _Objects = new List<AComponent>();
        private readonly List<AComponent> _Auths = new List<AComponent>();
        public string UID_CODE { get; set; }
        public string DbName { get; set; }
        internal IEnumerable<AComponent> Objects { get { return _Objects; } }

        public void AddObject(AComponent component) { _Objects.Add(component); }

        public void AuthObject(AComponent component) { _Auths.Add(component); }

        /// <summary>
        /// A ZZDEPEND row gives the field named FIELD_NAME (its control name, or the column
        /// the name ends with) the row's STATUS_CODE.
        /// </summary>
        public void AddXDepend(List<VContexts> depends)
        {
            foreach (VContexts depend in depends)
            {
                string field = depend.getValue("FIELD_NAME");
                // A field matches by its whole Name or by a Name ending in underscore plus
                // FIELD_NAME, so COMP_CODE hits Txt_COMP_CODE. Every match takes the status, and a
                // later row for the same field overwrites an earlier one.
                foreach (AComponent component in _Objects.Where(c => c.Name == field || c.Name.EndsWith("_" + field)))
                {
                    component.STATUS_CODE = depend.getValue("STATUS_CODE");
                }
            }
        }

        internal void Render(HtmlTextWriter writer, string viewStatus, StreamContext trans)
        {
            // Hidden fields are written first, outside any table, in the order they were added.
            foreach (AComponent component in _Objects.Where(c => c.Hidden)) Html.Hidden(writer, component.Name, component.Text);
            // Visible fields are ordered by Index; OrderBy is stable, so equal Index values keep
            // the order they were added in.
            RenderTable(writer, "form", _Objects.Where(c => !c.Hidden).OrderBy(c => c.Index), viewStatus, trans);
            // The _Auths list goes in unfiltered and unsorted, so its Hidden and Index values are
            // not consulted.
            RenderTable(writer, "audit", _Auths, viewStatus, trans);
        }

        private static void RenderTable(HtmlTextWriter writer, string css, IEnumerable<AComponent> components, string viewStatus, StreamContext trans)
        {
            writer.Write("<table" + Html.Attr("class", css) + "><tr>");
            bool first = true;
            foreach (AComponent component in components)
            {
                // The first component never closes a row even with NEW_LINE, so the table never
                // starts with an empty row; without NEW_LINE a field stays in the current row.
                if (component.NEW_LINE && !first) writer.Write(component.LINE_REVEAL ? "</tr><tr class=\"reveal\">" : "</tr><tr>");
                first = false;
                writer.Write("<th><label" + Html.Attr("for", component.Name) + ">" + Html.Text(component.Caption) + (component.Compulsory ? " *" : "") + "</label></th>");
                // Each field takes a label cell and a value cell; COLSPAN n widens the value cell
                // to 2n-1 so that it covers n pairs.
                writer.Write("<td" + (component.COLSPAN > 1 ? Html.Attr("colspan", component.COLSPAN * 2 - 1) : "") + (component.ROWSPAN > 1 ? Html.Attr("rowspan", component.ROWSPAN) : "") + ">");
                // Editable only when the view status is in the field's STATUS_CODE list; an empty
                // view status counts as VIEW.
                component.RenderInput(writer, Html.InList(component.STATUS_CODE, viewStatus), trans);
                writer.Write("</td>");
            }
            writer.Write("</tr></table>");
        }
    }

    /// <summary>
    /// The request's page state: a value set here, else the request's value, else "".
    /// </summary>
    public class XStatus
    {
        /// <summary>
        /// Null until OnInit runs; without it the indexer returns only values set on this object.
        /// </summary>
        private HttpRequest _Request;
        private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        public void OnInit(HttpContext objHttpContext) { _Request = objHttpContext.Request; }

        public string this[string key]
        {
            get
            {
                string value;
                if (_Values.TryGetValue(key, out value)) return value;
                // The request indexer searches query string, form, cookies and server variables; a
                // missing key gives empty, never null.
                return _Request == null ? "" : _Request[key] ?? "";
            }
            // Setting null stores empty, and a set value hides the request's value for the life of
            // this object.
            set { _Values[key] = value ?? ""; }
        }
    }

    /// <summary>
    /// Per-screen state kept from one request to the next in the hidden input ZZPanels.
    /// </summary>
    public class WebPanels
    {
        private VContexts _Values = new VContexts();

        public string this[string uidCode, string key]
        {
            // Screen and key are combined as uidCode|key, so ("AR01", "FILTER") becomes
            // AR01|FILTER and each screen keeps its own entries.
            get { return _Values[uidCode + "|" + key]; }
            set { _Values[uidCode + "|" + key] = value; }
        }

        /// <summary>
        /// The nested value is stored as serialized text and parsed on each read, so changes to the
        /// returned object are kept only after setValue.
        /// </summary>
        public VContexts getVContexts(string uidCode, string key) { return VContexts.Parse(this[uidCode, key]); }

        public void setValue(string uidCode, string key, VContexts value) { this[uidCode, key] = value.Serialize(); }

        internal string Serialize() { return _Values.Serialize(); }

        /// <summary>
        /// Replaces the whole store with the parsed text; nothing from an earlier WebPanels
        /// survives.
        /// </summary>
        internal static WebPanels Parse(string text) { return new WebPanels { _Values = VContexts.Parse(text) }; }
    }

    /// <summary>
    /// Restores the screen's WebPanels from the request.
    /// </summary>
    public class dbTab
    {
        public string UID_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; } = new WebPanels();

        /// <summary>
        /// Must run before Panels is read, or Panels stays the empty store created with the object.
        /// </summary>
        public void Create() { Panels = WebPanels.Parse(ZZGeneral.XRequest("ZZPanels")); }
    }

    public class WebBTNS
    {
        public List<VContexts> Buttons { get; set; } = new List<VContexts>();
    }

    /// <summary>
    /// The toolbar of the BTNS_CODE lists for the record's DATA_STATUS_CODE.
    /// </summary>
    public class dbToolbar
    {
        public string BTNS_CODE { get; set; }
        public string UID_CODE { get; set; }
        public string DATA_STATUS_CODE { get; set; }
        public StreamContext Trans { get; set; }
        public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

        public void Process()
        {
            ZZBTNS buttons = new ZZBTNS();
            buttons.BTNS_CODE = BTNS_CODE;
            buttons.UID_CODE = UID_CODE;
            buttons.DATA_STATUS_CODE = DATA_STATUS_CODE;
            buttons.Trans = Trans;
            buttons.Process();
            // The buttons are taken from ZZBTNS after its Process; until this runs XWebBTNS holds
            // none.
            XWebBTNS = new WebBTNS { Buttons = buttons.BTNS };
        }
    }

    /// <summary>
    /// The column choice of the quick find: value and caption pairs.
    /// </summary>
    public class WebOption
    {
        /// <summary>
        /// Kept in insertion order, duplicates included.
        /// </summary>
        internal readonly List<KeyValuePair<string, string>> Options = new List<KeyValuePair<string, string>>();
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public void Add(string value, string caption) { Options.Add(new KeyValuePair<string, string>(value, caption)); }
    }

    /// <summary>
    /// The quick find: the column choice, the text (offered from stored query UGET_CODE) and a
    /// button that posts RETRIEVE;LOOKUP.
    /// </summary>
    public class WebLookup
    {
        public const string TextName = "Txt_Quick_Text";
        public string UGET_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string DbName { get; set; }
        public WebOption XWebOption { get; set; } = new WebOption();
        public string Text { get; set; } = "";
    }

    /// <summary>
    /// The grid of stored query USQL_CODE, PageSize rows a page. Each row posts RETRIEVE;PICKUP
    /// with its PK_DATA (Base64 of COLUMN=value per key column, joined by '|'); the row whose
    /// PK_DATA is Pointer_Value is marked. VIEW_STATUS holds the page shown (PAGE).
    /// </summary>
    public class WebCellsPanel
    {
        /// <summary>
        /// Each entry holds kind, columns and value, handed to the query in order by Process.
        /// </summary>
        private readonly List<string[]> _Clauses = new List<string[]>();
        private readonly XConvert _Convert = new XConvert();
        /// <summary>
        /// Set by Process when a row remains past the current page; Render shows the next link only
        /// then.
        /// </summary>
        private bool _HasMore;
        public string ZZMUKI_EDITION { get; set; }
        public string Name { get; set; } = "Wxf";
        public string UID_CODE { get; set; }
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; }
        public bool IsRender { get; set; }
        public string DbName { get; set; }
        public int PageSize { get; set; } = 15;
        public bool WxfLook_Up { get; set; }
        public VContexts VIEW_STATUS { get; set; } = new VContexts();
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; }
        public string VIEW_STAGEU_CODE { get; set; }
        public string ZZEventArgs { get; set; }
        public string Pointer_Value { get; set; } = "";
        public Wxf Wxf { get; private set; } = new Wxf();

        public void OnInit(HttpContext objHttpContext)
        {
            VIEW_STATUS = new VContexts();
            // The page comes back in the hidden input Name_PAGE (Wxf_PAGE by default) that Render
            // writes; a request without it shows page 0.
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"] ?? "0";
        }

        public void AddXWhereClause(string kind, string columns, string value) { _Clauses.Add(new[] { kind, columns, value }); }

        public void Process()
        {
            // Negative page numbers are clamped to 0.
            int page = Math.Max(0, VIEW_STATUS.getInteger("PAGE"));
            ZZSQLStatement statement = new ZZSQLStatement();
            statement.Trans = Trans;
            statement.UID_CODE = UID_CODE;
            // Set to one more than the rows up to the end of this page: page 2 with PageSize 15
            // gives 46. Rows 0 to 44 cover pages 0 to 2, and the extra row only shows whether a
            // next page exists.
            statement.Restrict = (page + 1) * PageSize + 1;
            statement.Process(USQL_CODE);
            ZZQLite query = statement.oZZQLite;
            // Clauses go in after Process loads the statement and before Make builds its SQL.
            foreach (string[] clause in _Clauses) query.AddXWhereClause(clause[0], clause[1], clause[2]);
            query.Make();

            QueryRows rows = new QueryRows(Trans);
            rows.CommandText = query.SQLStatement;
            rows.Parameters = query.Parameters;
            rows.Open();
            ZZCOLUMN column = new ZZCOLUMN();
            column.Trans = Trans;
            // One catalog lookup per query column in mapping order, so isKey[i] lines up with
            // rows[i]. ToArray forces each lookup now, and PK_COLUMN_BIT is read from the shared
            // column object straight after its getDefault.
            bool[] isKey = query.AttributeMappings.Select(m => { column.getDefault(m.TableName, m.ColumnName); return column.PK_COLUMN_BIT; }).ToArray();
            Wxf = new Wxf();
            // All columns are declared between XDeclareStart and XDeclareFinal, before any row is
            // added.
            Wxf.XDeclareStart();
            foreach (AttributeMapping mapping in query.AttributeMappings) Wxf.XDeclare(mapping);
            Wxf.XDeclareFinal();
            int read = 0;
            // Rows are read from the start and skipped until the page begins: page 2 with size 15
            // skips rows 0 to 29, keeps 30 to 44, and stops after 45 rows.
            for (; !rows.EOF && read < (page + 1) * PageSize; rows.MoveNext(), read++)
            {
                if (read < page * PageSize) continue;
                Wxf.AddNew();
                List<string> key = new List<string>();
                for (int i = 0; i < query.AttributeMappings.Count; i++)
                {
                    AttributeMapping mapping = query.AttributeMappings[i];
                    Wxf[mapping.Name] = rows[i];
                    // Only key columns go into PK_DATA, each as Base64 of COLUMN=value, with the
                    // value turned into text by string concatenation.
                    if (isKey[i]) key.Add(ZZGeneral.Base64Encoder(mapping.ColumnName + "=" + rows[i]));
                }
                // Key parts are joined in column order; a query with no key column gives an empty
                // PK_DATA.
                Wxf.PK_DATA = string.Join("|", key);
                Wxf.Update();
            }
            // True when a row beyond this page was read, which the extra row allowed by Restrict
            // makes possible.
            _HasMore = !rows.EOF;
            rows.Close();
        }

        internal void Render(HtmlTextWriter writer, ZZCaptions captions)
        {
            int page = Math.Max(0, VIEW_STATUS.getInteger("PAGE"));
            // Writes the page back so OnInit can read it on the next post.
            Html.Hidden(writer, Name + "_PAGE", page.ToString(CultureInfo.InvariantCulture));
            writer.Write("<table class=\"grid\"" + Html.Attr("id", Name) + "><tr>");
            // Header captions are looked up by screen and lbl_ plus the column name.
            foreach (AttributeMapping mapping in Wxf.Columns) writer.Write("<th>" + Html.Text(captions.Caption(UID_CODE, "lbl_" + mapping.ColumnName)) + "</th>");
            writer.Write("</tr>");
            foreach (WxfRow row in Wxf.Rows)
            {
                // A row is marked when its PK_DATA equals Pointer_Value, whose default is empty,
                // so rows with an empty PK_DATA match that default.
                writer.Write("<tr" + (row.PK_DATA == Pointer_Value ? " class=\"pointer\"" : "") + Html.Attr("data-pk", row.PK_DATA)
                    + Html.Attr("onclick", Html.Call("ZZPost", "RETRIEVE;PICKUP", "VIEW", false, row.PK_DATA)) + ">");
                foreach (AttributeMapping mapping in Wxf.Columns)
                {
                    object value = row.Values[mapping.Name];
                    // Dates and decimals are formatted through XConvert; other values are encoded
                    // as text in the invariant culture.
                    writer.Write("<td>" + Html.Text(value is DateTime ? _Convert.ToString((DateTime)value) : value is decimal ? _Convert.ToString((decimal)value) : value) + "</td>");
                }
                writer.Write("</tr>");
            }
            writer.Write("</table><div class=\"pages\">");
            // Shown only after page 0; ZZPage receives the grid name and the target page as
            // strings, for example ZZPage('Wxf','1').
            if (page > 0) writer.Write("<a href=\"#\"" + Html.Attr("onclick", Html.Call("ZZPage", Name, (page - 1).ToString(CultureInfo.InvariantCulture)) + ";return false") + ">" + Html.Text(captions.Caption("lbl_Prev_Page")) + "</a> ");
            // Depends on _HasMore from Process, so Render must follow Process in the same request.
            if (_HasMore) writer.Write("<a href=\"#\" class=\"next\"" + Html.Attr("onclick", Html.Call("ZZPage", Name, (page + 1).ToString(CultureInfo.InvariantCulture)) + ";return false") + ">" + Html.Text(captions.Caption("lbl_Next_Page")) + "</a>");
            writer.Write("</div>");
        }
    }
}
