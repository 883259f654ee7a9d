using System;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A business rule that failed: Name is the field, Logistic the message key, Refx the value
    /// it is about.
    /// </summary>
    public class LogisticException : Exception
    {
        public LogisticException(string name, string logistic) : this(name, logistic, "") { }

        public LogisticException(string name, string logistic, string refx) : base(name + ": " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx ?? "";
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }

    /// <summary>
    /// Emptiness as the screens mean it: "" for text, 0 for amounts, MinValue for dates.
    /// </summary>
    public static class Util
    {
        public static bool IsNullOrEmpty(string value) { return string.IsNullOrEmpty(value); }
        public static bool IsNullOrEmpty(decimal value) { return value == 0; }
        public static bool IsNullOrEmpty(DateTime value) { return value == DateTime.MinValue; }
    }

    public static class ZZGeneral
    {
        public static string Base64Encoder(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>
        /// The current request's value (query string, then form), or "".
        /// </summary>
        public static string XRequest(string name)
        {
            HttpContext context = HttpContext.Current;
            return context == null ? "" : context.Request[name] ?? "";
        }

        /// <summary>
        /// The name of the connection string to use: appSettings DbName of the config file.
        /// </summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }
    }

    /// <summary>
    /// Text to value and back, with one date format both ways; empty text is an empty value.
    /// </summary>
    public class XConvert
    {
        public const string DateFormat = "yyyy-MM-dd";
        public string ZZLiveBlock { get; set; }
        public StreamContext Trans { get; set; }

        public string ToString(string value) { return value ?? ""; }

        public string ToString(decimal value)
        {
            return (value / 1.000000000000000000000000000000000m).ToString(CultureInfo.InvariantCulture);
        }

        public string ToString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        public decimal ToDecimal(string text)
        {
            decimal value;
            return decimal.TryParse((text ?? "").Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public DateTime ToDateTime(string text)
        {
            DateTime value;
            return DateTime.TryParseExact((text ?? "").Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }

        public string ToDateTimeString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString(DateFormat + " HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
