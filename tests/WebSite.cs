using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Tests
{
    /// <summary>
    /// A browser on the served site: keeps cookies, reads a page's form fields and posts them back
    /// with a button or an __EVENTTARGET, as a browser would.
    /// </summary>
    public class WebSite : IDisposable
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public const string ConnectionString = "Server=127.0.0.1;Database=timeattendance;User ID=ta;Password=ta;Allow User Variables=true";
        readonly HttpClient client;
        public string Html { get; private set; }
        public Uri Address { get; private set; }

        public WebSite()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Url) };
        }

        WebSite(HttpClient client)
        {
            this.client = client;
        }

        /// <summary>Another page of the same session, as a popup frame beside the page (not to be disposed).</summary>
        public WebSite Frame()
        {
            return new WebSite(client);
        }

        /// <summary>A site signed in as the administrator through the tests' sign-in page.</summary>
        public static WebSite SignedIn(string user = "admin", string password = "Admin@123")
        {
            WebSite site = new WebSite();
            site.Get("TestSignIn.aspx?user=" + Uri.EscapeDataString(user) + "&password=" + Uri.EscapeDataString(password));
            return site;
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(path).Result);
        }

        /// <summary>Posts the current page's form with the given fields changed (a button's name with its text clicks it).</summary>
        public string Post(Dictionary<string, string> changes)
        {
            Dictionary<string, string> fields = FormFields(Html);
            foreach (KeyValuePair<string, string> change in changes)
            {
                if (change.Value == null) fields.Remove(change.Key); else fields[change.Key] = change.Value;
            }
            return Read(client.PostAsync(Address, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>Clicks a button or image button, with the given fields (id, value, ...) changed; a null value leaves a check box unticked.</summary>
        public string Click(string buttonName, params string[] fieldValues)
        {
            string name = Field(buttonName);
            Dictionary<string, string> changes = Regex.IsMatch(Html, "<input[^>]*type=\"image\"[^>]*name=\"" + Regex.Escape(name) + "\"")
                ? new Dictionary<string, string> { { name + ".x", "1" }, { name + ".y", "1" } }
                : new Dictionary<string, string> { { name, ButtonText(buttonName) } };
            for (int i = 0; i + 1 < fieldValues.Length; i += 2) changes[Field(fieldValues[i])] = fieldValues[i + 1];
            return Post(changes);
        }

        /// <summary>Posts the current page's form as multipart data with a file in the given file field, clicking the given button.</summary>
        public string Upload(string buttonName, string fileField, string fileName, byte[] content)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in FormFields(Html)) form.Add(new StringContent(field.Value), field.Key);
            form.Add(new StringContent(ButtonText(buttonName)), Field(buttonName));
            form.Add(new ByteArrayContent(content), Field(fileField), fileName);
            return Read(client.PostAsync(Address, form).Result);
        }

        /// <summary>Changes a field that posts back by itself (a list, check box or radio button with AutoPostBack).</summary>
        public string Select(string id, string value)
        {
            string name = Field(id);
            return Post(new Dictionary<string, string> { { "__EVENTTARGET", name }, { "__EVENTARGUMENT", "" }, { name, value } });
        }

        /// <summary>The value the current page's form would post for the field.</summary>
        public string Value(string id)
        {
            string value;
            return FormFields(Html).TryGetValue(Field(id), out value) ? value : null;
        }

        /// <summary>Calls a page's [WebMethod] with its arguments as JSON, as the page's script does.</summary>
        public string PostJson(string path, string json)
        {
            return client.PostAsync(path, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }

        public string PostBack(string eventTarget, string argument = "")
        {
            return Post(new Dictionary<string, string> { { "__EVENTTARGET", eventTarget }, { "__EVENTARGUMENT", argument } });
        }

        /// <summary>The full name of the form field whose name ends with the control's id.</summary>
        public string Field(string id)
        {
            Match m = Regex.Match(Html, "name=\"([^\"]*[$:]?" + Regex.Escape(id) + ")\"|__doPostBack\\(('|&#39;)([^'&]*" + Regex.Escape(id) + ")('|&#39;)");
            if (m.Groups[3].Success) return m.Groups[3].Value;
            if (!m.Success) throw new InvalidOperationException("no field " + id + " on " + Address);
            return m.Groups[1].Value;
        }

        /// <summary>The full name of the control with the given id that follows the first place where text stands, as in a grid row.</summary>
        public string RowControl(string text, string id)
        {
            int at = Html.IndexOf(text, StringComparison.Ordinal);
            if (at < 0) throw new InvalidOperationException("no row " + text + " on " + Address);
            Match m = new Regex("name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Match(Html, at);
            if (!m.Success) throw new InvalidOperationException("no " + id + " after " + text);
            return m.Groups[1].Value;
        }

        /// <summary>The first link that follows the place where text stands, as in a grid row.</summary>
        public string RowHref(string text)
        {
            int at = Html.IndexOf(text, StringComparison.Ordinal);
            if (at < 0) throw new InvalidOperationException("no row " + text + " on " + Address);
            return new Regex("href=\"([^\"]*)\"").Match(Html, at).Groups[1].Value;
        }

        string ButtonText(string id)
        {
            Match m = Regex.Match(Html, "<input[^>]*name=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*value=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : "";
        }

        string Read(HttpResponseMessage response)
        {
            Address = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        static Dictionary<string, string> FormFields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                string tag = input.Value;
                string name = Attribute(tag, "name"), type = Attribute(tag, "type") ?? "text";
                if (name == null || type == "submit" || type == "image" || type == "button") continue;
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
                fields[name] = WebUtility.HtmlDecode(Attribute(tag, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match area in Regex.Matches(html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>([^<]*)</textarea>"))
                fields[area.Groups[1].Value] = WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\n');
            foreach (Match select in Regex.Matches(html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match option = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
                if (!option.Success) option = Regex.Match(select.Groups[2].Value, "<option[^>]*value=\"([^\"]*)\"");
                if (option.Success) fields[select.Groups[1].Value] = WebUtility.HtmlDecode(option.Groups[1].Success ? option.Groups[1].Value : option.Groups[2].Value);
            }
            return fields;
        }

        static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        public static object Scalar(string sql, params object[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                MySqlCommand cmd = new MySqlCommand(sql, con);
                for (int i = 0; i + 1 < parameters.Length; i += 2) cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                return cmd.ExecuteScalar();
            }
        }

        public static long Count(string sql, params object[] parameters)
        {
            return Convert.ToInt64(Scalar(sql, parameters));
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
