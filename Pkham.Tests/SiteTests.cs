/*
 * End-to-end tests that drive the running site over HTTP, acting as a browser by hand. Each test
 * gets its own HttpClient with its own cookies, so a session started by SignIn lasts only for that
 * test. Redirects are not followed, which lets tests read status codes and Location headers.
 * SignIn first loads the sign-in form to read its anti-forgery token, then posts that token with
 * the credentials.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Pkham.Tests
{
    /// <summary>
    /// The site as site.sh serves it, over HTTP, one browser (cookie jar) a test.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// The cookie container carries the session and anti-forgery cookies from one call to the
        /// next; with auto-redirect off, a 302 reaches the test as is.
        /// </summary>
        private readonly HttpClient _browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri("http://127.0.0.1:8080/")
        };

        private HttpResponseMessage Get(string path)
        {
            // Blocks on .Result because the tests are synchronous.
            return _browser.GetAsync(path).Result;
        }
        private static string Text(HttpResponseMessage response)
        {
            // Decodes HTML entities so assertions can match plain text, including messages the
            // page may have entity-encoded.
            return WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
        }
        private HttpResponseMessage SignIn(string user, string password)
        {
            // Reads the token from the hidden field; if the pattern misses, Groups[1].Value is
            // empty and the post goes out with an empty token.
            var token = Regex.Match(Text(Get("/Login")), "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            return _browser.PostAsync("/Login/Dangnhaphethong", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["__RequestVerificationToken"] = token, ["nsd"] = user, ["Matkhau"] = password
            })).Result;
        }

        [Fact]
        public void SignInPageHoldsTheForm()
        {
            // Both the root and /Login must serve the form, since the default MVC route sends "/"
            // to Login's Index.
            foreach (var path in new[] { "/", "/Login" })
            {
                var page = Text(Get(path));
                Assert.Contains("action=\"/Login/Dangnhaphethong\"", page);
                Assert.Contains("name=\"nsd\"", page);
                Assert.Contains("name=\"Matkhau\"", page);
                Assert.Contains("__RequestVerificationToken", page);
            }
        }

        [Fact]
        public void SeededAccountSignsInAndOpensEveryPage()
        {
            var response = SignIn("admin", "admin");
            // A good sign-in answers with a redirect to /Hethong rather than a page.
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Hethong", response.Headers.Location.OriginalString);
            foreach (var path in new[] { "/Hethong", "/Hethong/Madonvi", "/Hethong/Doimatkhau", "/Hethong/Nguoisudung", "/Danhmuc", "/Danhmuc/Chucvu",
                "/Danhmuc/Dantoc", "/Danhmuc/Tongiao", "/Danhmuc/Loaithuoc", "/Danhmuc/Donvitinh", "/Danhmuc/Dichvu", "/Phongkham" })
            {
                var page = Get(path);
                // Each page must answer 200 and hold an h1; path is passed as the failure message
                // so the broken page is named.
                Assert.True(page.StatusCode == HttpStatusCode.OK, path);
                Assert.Contains("<h1>", Text(page));
            }
        }

        [Fact]
        public void BadSignInShowsTheFormWithTheMessage()
        {
            // A failed sign-in must return 200 with the form again, not a redirect, and carry the
            // validation or lookup message.
            var empty = SignIn("", "x");
            Assert.Equal(HttpStatusCode.OK, empty.StatusCode);
            Assert.Contains("Không được nhập trống người sử dụng", Text(empty));
            var unknown = Text(SignIn("nobody", "x"));
            Assert.Contains("Chưa đăng ký sử dụng", unknown);
            Assert.Contains("name=\"nsd\"", unknown);
        }

        [Fact]
        public void GuardedPageWithoutSessionGoesToSignIn()
        {
            foreach (var path in new[] { "/Hethong", "/Danhmuc/Chucvu", "/Phongkham" })
            {
                // A fresh client has no session cookie, so each guarded page must redirect to "/",
                // the path the default route maps to the sign-in page.
                var response = Get(path);
                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                Assert.Equal("/", response.Headers.Location.OriginalString);
            }
        }

        [Fact]
        public void BackupShowsPathStampedOnTheTwentyFourHourClock()
        {
            SignIn("admin", "admin");
            // Group 1 captures a four-digit folder, and group 2 captures a 14-digit stamp in the
            // file name.
            var match = Regex.Match(Text(Get("/Hethong/Backup")), @"D:\\Data\\(\d{4})\\QLPK_(\d{14})\.bak");
            Assert.True(match.Success);
            // HH accepts only hours 00 to 23. The folder must equal the stamp's year, and the
            // stamp must lie within five minutes of the test machine's clock, so site and tests
            // need clocks that agree.
            var stamp = DateTime.ParseExact(match.Groups[2].Value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            Assert.Equal(stamp.Year.ToString(), match.Groups[1].Value);
            Assert.True(Math.Abs((DateTime.Now - stamp).TotalMinutes) < 5, stamp.ToString());
        }

        [Fact]
        public void ValuesApiAnswers()
        {
            // The values API answers with JSON: a two-item array for the list, one string for an
            // id, and 204 No Content for post, put and delete.
            Assert.Equal("[\"value1\",\"value2\"]", Text(Get("/api/values")));
            Assert.Equal("\"value\"", Text(Get("/api/values/5")));
            Assert.Equal(HttpStatusCode.NoContent, _browser.PostAsync("/api/values", new StringContent("\"a\"", System.Text.Encoding.UTF8, "application/json")).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, _browser.PutAsync("/api/values/5", new StringContent("\"a\"", System.Text.Encoding.UTF8, "application/json")).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, _browser.DeleteAsync("/api/values/5").Result.StatusCode);
        }
    }
}
