using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace EFCoreWebDemo.Tests
{
    /// <summary>
    /// Requests to the program as Program.CreateWebHostBuilder builds it
    /// </summary>
    public class PageTests : IClassFixture<WebApplicationFactory<Startup>>
    {
        private readonly WebApplicationFactory<Startup> factory;

        /// <summary>
        /// Takes the host shared by the tests of this class
        /// </summary>
        public PageTests(WebApplicationFactory<Startup> factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// The start page links to the others, About and Contact show their messages, and an unknown path is 404
        /// </summary>
        [Fact]
        public async Task HomePagesLinkAndShowTheirMessages()
        {
            HttpClient client = factory.CreateClient();
            string index = await client.GetStringAsync("/");
            Assert.Contains("href=\"/Home/About\"", index);
            Assert.Contains("href=\"/Home/Contact\"", index);
            Assert.Contains("href=\"/Author\"", index);
            Assert.Contains("Your application description page.", await client.GetStringAsync("/Home/About"));
            Assert.Contains("Your contact page.", await client.GetStringAsync("/Home/Contact"));
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Home/Missing")).StatusCode);
        }

        /// <summary>
        /// The error page shows the ID of the request
        /// </summary>
        [Fact]
        public async Task ErrorPageShowsTheRequestId()
        {
            string page = await factory.CreateClient().GetStringAsync("/Home/Error");
            Assert.Matches("Request ID: <code>[^<]+</code>", page);
        }

        /// <summary>
        /// Each posted author redirects to the authors page, which lists it by id and full name; Create takes POST only
        /// </summary>
        [Fact]
        public async Task CreatedAuthorsAreListedWithTheirIds()
        {
            HttpClient client = factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            foreach (string[] name in new[] { new[] { "Jane", "Doe" }, new[] { "John", "Roe" } })
            {
                FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { ["FirstName"] = name[0], ["LastName"] = name[1] });
                HttpResponseMessage response = await client.PostAsync("/Author/Create", form);
                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                Assert.Equal("/Author", response.Headers.Location.ToString());
            }
            string page = await client.GetStringAsync("/Author");
            Match jane = Regex.Match(page, "<option value=\"(\\d+)\">Jane Doe</option>");
            Match john = Regex.Match(page, "<option value=\"(\\d+)\">John Roe</option>");
            Assert.True(jane.Success && john.Success, page);
            Assert.NotEqual(jane.Groups[1].Value, john.Groups[1].Value);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Author/Create")).StatusCode);
        }
    }
}
