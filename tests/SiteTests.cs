/*
 * Drives the running site over HTTP with xUnit facts, reading each returned page as a browser
 * would: Inputs pulls the text inputs out of the HTML by regex, and the resulting dictionary is
 * edited and posted back. Row joins one person's field values into a string the assertions
 * compare. A new SiteTests instance brings its own HttpClient, and so its own cookies, which is
 * how some tests check that changes stay in one session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MvcApplication1.Models;
using Xunit;

// Runs against the served site (SITE_URL, default http://127.0.0.1:8080/); each test has its own session.
public class SiteTests
{
    readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/") };

    /// <summary>
    /// Blocks on the task; GetStringAsync throws on a non-success status, so use GetAsync where a
    /// status code is expected.
    /// </summary>
    string Get(string path) => client.GetStringAsync(path).Result;

    /// <summary>
    /// Reads the body whatever the status, so validation pages can be checked for their messages.
    /// </summary>
    string Post(string path, Dictionary<string, string> form) =>
        client.PostAsync(path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;

    /// <summary>
    /// Splits on &amp; and = without URL decoding; "a=&amp;b=1" gives a blank a, and a repeated key
    /// throws.
    /// </summary>
    static Dictionary<string, string> Form(string query) =>
        query.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);

    // The text inputs of a page, as a browser posts them.
    static Dictionary<string, string> Inputs(string html) =>
        Regex.Matches(html, "name=\"([^\"]+)\" type=\"text\" value=\"([^\"]*)\"").Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

    /// <summary>
    /// Takes fields named "AllPersons[i]." and joins their values with spaces, so an empty first
    /// value leaves a leading space.
    /// </summary>
    static string Row(Dictionary<string, string> inputs, int i) =>
        string.Join(" ", inputs.Where(f => f.Key.StartsWith("AllPersons[" + i + "].")).Select(f => f.Value));

    [Fact]
    public void HomeListsSeededPeople()
    {
        var page = Inputs(Get(""));
        // Twenty inputs means five people of four text fields each.
        Assert.Equal(20, page.Count);
        Assert.Equal(new[] { "1 Elio Rossi 4", "2 Anna Barbera 5", "Marketing John Smith 1", "Development Luca Fenralio 2", "Marketing Mario Esposito 3" },
            Enumerable.Range(0, 5).Select(i => Row(page, i)));
    }

    [Fact]
    public void SaveNumbersNewPeopleAndKeepsTheirClass()
    {
        var form = Inputs(Get(""));
        // Appends rows 5 and 6; the expected rows show the numbers 6 and 7 given to them.
        foreach (var f in Form("AllPersons[5].Name=Ada&AllPersons[5].SurName=L&AllPersons[5].Department=Sales&AllPersons[6].Name=Bo&AllPersons[6].SurName=K&AllPersons[6].ContactId=9"))
            form.Add(f.Key, f.Value);
        // Checks the saved page, a fresh load, and a post of the same form by another client.
        foreach (var page in new[] { Inputs(Post("", form)), Inputs(Get("")), Inputs(new SiteTests().Post("", form)) })
        {
            Assert.Equal("Sales Ada L 6", Row(page, 5));
            Assert.Equal("9 Bo K 7", Row(page, 6));
        }
    }

    [Fact]
    public void SaveWithEmptyNameShowsMessage()
    {
        var form = Inputs(Get(""));
        form["AllPersons[0].Name"] = "";
        Assert.Contains("The Name field is required.", Post("", form));
    }

    [Fact]
    public void ExtractEmployedKeepsOnlyEmployed()
    {
        Assert.Equal(new[] { "John", "Luca", "Mario" }, Person.ExtractEmployed(Person.InitialPersons).Select(e => e.Name));
    }

    [Fact]
    public void CreateCustomerWithoutContact()
    {
        // Department and ContactId are posted empty, hence the leading space in the row.
        Assert.Equal(" Cy Dee 6", Row(Inputs(Post("Person/Create", Form("Kind=Customer&Name=Cy&SurName=Dee&Department=&ContactId="))), 5));
        Assert.Contains("no contact", Get("Person/Details/6"));
    }

    [Fact]
    public void CreateWithEmptyNameAddsNobody()
    {
        Assert.Contains("The Name field is required.", Post("Person/Create", Form("Kind=Employed&Name=&SurName=Dee&Department=Sales")));
        // Still twenty inputs, so the failed create added no row.
        Assert.Equal(20, Inputs(Get("")).Count);
    }

    [Fact]
    public void EditReplacesPersonInThisSessionOnly()
    {
        Assert.Contains("The Department field is required.", Post("Person/Edit/1", Form("Name=Johnny&SurName=Smith&Department=")));
        Assert.Equal("Marketing John Smith 1", Row(Inputs(Get("")), 2));
        Assert.Equal("Marketing Johnny Smith 1", Row(Inputs(Post("Person/Edit/1", Form("Name=Johnny&SurName=Smith&Department=Marketing"))), 2));
        // A client with other cookies still sees the unedited person.
        Assert.Equal("Marketing John Smith 1", Row(Inputs(new SiteTests().Get("")), 2));
    }

    [Fact]
    public void DeleteRemovesPerson()
    {
        Assert.DoesNotContain("Elio", Post("Person/Delete/4", Form("x=")));
    }

    [Fact]
    public void UnknownCodeIsNotFound()
    {
        // GetAsync returns the 404 response instead of throwing.
        Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("Person/Details/99").Result.StatusCode);
    }
}
