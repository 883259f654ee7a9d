/*
 * Test support that resets a PostgreSQL database before each test and runs the UID02205A page
 * handler in-process against query values. The constructor caches a reset script built from the
 * schema and seed files and runs it through Sql, which opens a fresh connection each time. Page
 * builds an HttpContext, puts the client configuration back and calls ActionHandler. Open and Post
 * build request values, while Form, Field and Messages read them back out of the returned HTML, so
 * a test can chain Open, Post and further Posts as a browser would.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Host.Common;
using Ixlelin.UserPanel;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Every test starts on a database freshly made from db/schema.sql and db/seed.sql.
    /// </summary>
    public abstract class TestBase
    {
        /// <summary>
        /// Both follow Model's rule of logon ID plus "-LIVE-BLOCK", so Admin matches logon "ADMIN".
        /// </summary>
        protected const string Admin = "ADMIN-LIVE-BLOCK";
        protected const string Viewer = "VIEWER-LIVE-BLOCK";
        /// <summary>
        /// The reset script is built once, on the first construction, and reused for every later
        /// test.
        /// </summary>
        private static string _Reset;
        // Under Mono, making an HttpContext outside a web host switches the process to the web
        // configuration system, which has no web.config here: the tests put the client one back.
        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        /// <summary>
        /// Reading AppSettings first makes ConfigurationManager load its configuration, so the
        /// stored value is the client system taken before any HttpContext exists.
        /// </summary>
        private static readonly object ClientConfig = ConfigurationManager.AppSettings != null ? ConfigSystem.GetValue(null) : null;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test runs on freshly reset data.
        /// </summary>
        protected TestBase()
        {
            if (_Reset == null)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "db", "schema.sql"))) dir = Path.GetDirectoryName(dir);
                // Dropping the schema with CASCADE removes every table, so schema.sql and seed.sql
                // rebuild it from nothing.
                _Reset = "DROP SCHEMA public CASCADE; CREATE SCHEMA public;\n" + File.ReadAllText(Path.Combine(dir, "db", "schema.sql")) + File.ReadAllText(Path.Combine(dir, "db", "seed.sql"));
            }
            Sql(_Reset);
        }

        protected static object Sql(string sql)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["UID02205A"].ConnectionString))
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, which lets the same
                // helper run the reset script and read single values such as the aggregate in the
                // tests.
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection)) return command.ExecuteScalar();
            }
        }

        protected static StreamContext Writeable()
        {
            // The caller closes the returned context, as the rollback test does in its finally
            // block.
            return new StreamContext("UID02205A") { Writeable = true };
        }

        /// <summary>
        /// The model as the page action joins it: transaction, live block, logon, Initialize.
        /// </summary>
        protected static UID02205AM Model(StreamContext trans, string logonId = "ADMIN")
        {
            UID02205AM model = new UID02205AM();
            model.Trans = trans;
            model.ZZLiveBlock = logonId + "-LIVE-BLOCK";
            model.ZZLOGON_ID = logonId;
            // Initialize runs last, after the transaction, live block and logon are set.
            model.Initialize();
            return model;
        }

        /// <summary>
        /// Runs the page handler on one request (query values, as Request[name] reads them).
        /// </summary>
        protected static string Page(IDictionary<string, string> values)
        {
            // Keys and values are URL-encoded and joined with '&'; for example, the Admin live
            // block gives "ZZLiveBlock=ADMIN-LIVE-BLOCK".
            string query = string.Join("&", values.Select(v => HttpUtility.UrlEncode(v.Key) + "=" + HttpUtility.UrlEncode(v.Value)));
            StringWriter writer = new StringWriter();
            HttpContext context = new HttpContext(new HttpRequest("UID02205A.aspx", "http://127.0.0.1/UID02205A.aspx", query), new HttpResponse(writer));
            // This comes after the HttpContext is built, because building it switches the
            // configuration system that the handler then reads.
            ConfigSystem.SetValue(null, ClientConfig);
            HttpContext.Current = context;
            new ActionHandler().ProcessRequest(context);
            return writer.ToString();
        }

        protected static string Open(string liveBlock = Admin, string extra = "")
        {
            Dictionary<string, string> values = new Dictionary<string, string> { { "ZZLiveBlock", liveBlock } };
            // The record key is sent only when one is given, so Open() alone requests the page
            // with no record chosen.
            if (extra != "") values["lnk_ARVHDTM_AR_NO"] = extra;
            return Page(values);
        }

        /// <summary>
        /// Posts the form of a page as a browser would, with some fields changed.
        /// </summary>
        protected static string Post(string html, params string[] changes)
        {
            Dictionary<string, string> values = Form(html);
            // Changes come as name and value pairs; for example, Post(html, "A", "1", "B", "2")
            // sets A to 1 and B to 2, replacing posted values or adding new ones.
            for (int i = 0; i < changes.Length; i += 2) values[changes[i]] = changes[i + 1];
            return Page(values);
        }

        protected static Dictionary<string, string> Form(string html)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // Matching needs the attributes in the order type, name, id, value, and checkbox
            // inputs are skipped entirely.
            foreach (Match m in Regex.Matches(html, "<input type=\"(?!checkbox)[^\"]*\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                values[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(html, "<textarea name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
                values[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
            {
                // Takes the selected option, otherwise the first one, as a browser posts; a select
                // with no options yields an empty string.
                Match selected = Regex.Match(m.Value, "<option value=\"([^\"]*)\" selected");
                if (!selected.Success) selected = Regex.Match(m.Value, "<option value=\"([^\"]*)\"");
                values[m.Groups[1].Value] = HttpUtility.HtmlDecode(selected.Groups[1].Value);
            }
            return values;
        }

        protected static string Field(string html, string name)
        {
            string value;
            // Returns null when the form has no field of that name.
            return Form(html).TryGetValue(name, out value) ? value : null;
        }

        protected static string[] Messages(string html)
        {
            // Returns the data-key of each message item in page order.
            return Regex.Matches(html, "<li data-field=\"[^\"]*\" data-key=\"([^\"]*)\">").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
