/*
 * Drives the running site over HTTP and checks its answers against the sample archive. The archive
 * holds six current documents with ids 1 to 6, older versions 101 and 102 of document 1, stored
 * sections and workflow histories. Search tests read the jqGrid-style JSON of /Home/Search through
 * the Rows and Ids helpers. Document tests call the section, history and open actions, and view
 * tests look for markup written by the page and partial views.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using Xunit;

namespace VelriNo.Tests
{
    [Collection("site")]
    public class SearchTests
    {
        private readonly SiteFixture site;

        public SearchTests(SiteFixture site)
        {
            this.site = site;
        }

        private object[] Rows(string query)
        {
            // Returns the rows array of one search result; each row is a Dictionary<string,
            // object>.
            return (object[])site.GetJson<Dictionary<string, object>>("/Home/Search?" + query)["rows"];
        }

        // The latest versions a search found, in the grid's order (older versions left out).
        private int[] Ids(string query)
        {
            // Rows at level "0" are the latest versions. Older versions come as level "1" children
            // and are dropped here, so the id arrays below list documents in grid order.
            return Rows(query).Cast<Dictionary<string, object>>().Where(r => (string)r["level"] == "0")
                .Select(r => Convert.ToInt32(r["id"])).ToArray();
        }

        // The file handles open on the sample archive, in all processes of this machine.
        private static int ArchiveHandles()
        {
            // Counts lines of the /proc fd listings that mention data.sqlite. grep -c prints 0
            // when nothing matches, and int.Parse accepts the trailing newline.
            var start = new ProcessStartInfo("bash", "-c \"ls -l /proc/[0-9]*/fd 2>/dev/null | grep -c data.sqlite\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var count = Process.Start(start))
            {
                return int.Parse(count.StandardOutput.ReadToEnd());
            }
        }

        [Fact]
        public void EverySearchClosesItsArchiveConnection()
        {
            // Ten searches that each left a connection open would raise the count, so equal counts
            // before and after show the connections are closed.
            int before = ArchiveHandles();
            for (int i = 0; i < 10; i++)
            {
                Ids("");
            }

            Assert.Equal(before, ArchiveHandles());
        }

        [Fact]
        public void AnEmptySearchFindsAllLatestVersions()
        {
            var result = site.GetJson<Dictionary<string, object>>("/Home/Search");

            // records matches the six latest versions that Ids returns.
            Assert.Equal(6, Convert.ToInt32(result["records"]));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Ids(""));
        }

        [Fact]
        public void TextFieldsMatchExactlyOrByWildcard()
        {
            // A + encodes a space, and the whole value must equal the field (Gamma Ltd). A
            // trailing * matches by prefix, and Acme without * finds nothing.
            Assert.Equal(new[] { 3 }, Ids("F_Company=Gamma+Ltd"));
            Assert.Equal(new[] { 1, 4 }, Ids("F_Company=Acme*"));
            Assert.Empty(Ids("F_Company=Acme"));
        }

        [Fact]
        public void RangesBoundNumbersDatesAndDateTimes()
        {
            // Each from_ or to_ key bounds its field, and a lone from_ leaves the top open. Dates
            // are written month first. A value that does not parse, as in the last line, drops the
            // bound instead of failing, so all six come back.
            Assert.Equal(new[] { 1, 2, 5 }, Ids("from_F_Amount=100&to_F_Amount=1000"));
            Assert.Equal(new[] { 4, 5, 6 }, Ids("from_F_InvoiceNo=1004"));
            Assert.Equal(new[] { 3, 4 }, Ids("from_F_InvoiceDate=03/01/2024&to_F_InvoiceDate=03/31/2024"));
            // A date-time bound takes its date from the from_ or to_ key and its time from the
            // matching time_ key, here 10:00 on 01/16/2024 to 18:00 on 03/05/2024.
            Assert.Equal(new[] { 2, 3 }, Ids("from_F_Received=01/16/2024&time_from_F_Received=10:00&to_F_Received=03/05/2024&time_to_F_Received=18:00"));
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Ids("from_F_InvoiceDate=not-a-date"));
        }

        [Fact]
        public void KeywordsMatchEveryKeywordGivenOneALine()
        {
            Assert.Equal(new[] { 1, 3 }, Ids("Tags=office"));
            // %0D%0A is a CRLF, which puts office and furniture on two lines. A document must
            // carry both, and that leaves only document 1.
            Assert.Equal(new[] { 1 }, Ids("Tags=office%0D%0Afurniture"));
        }

        [Fact]
        public void FullTextMatchesTheTextOrAnyFieldOfTheSameValue()
        {
            // Full text finds a word in the document text or a field holding the same value, as
            // 1003 and 1005 show. Combined with a field key, both must match, and a trailing *
            // works here too.
            Assert.Equal(new[] { 3, 6 }, Ids("fulltext_search=printer"));
            Assert.Equal(new[] { 3 }, Ids("fulltext_search=1003"));
            Assert.Equal(new[] { 5 }, Ids("fulltext_search=1005"));
            Assert.Equal(new[] { 1 }, Ids("fulltext_search=furniture"));
            Assert.Equal(new[] { 3 }, Ids("fulltext_search=office&F_Company=Gamma+Ltd"));
            Assert.Equal(new[] { 4 }, Ids("fulltext_search=Acme+Serv*"));
        }

        [Fact]
        public void OlderVersionsFollowTheirLatestVersionAsChildren()
        {
            // Acme Corp is document 1 with two older versions. The latest comes first, then the
            // older ones, 102 before 101.
            var rows = Rows("F_Company=Acme+Corp").Cast<Dictionary<string, object>>().ToArray();

            Assert.Equal(new[] { 1, 102, 101 }, rows.Select(r => Convert.ToInt32(r["id"])));
            // JSON values come as strings: isLeaf "false" marks the parent, and each child names
            // parent "1" at level "1". Row 102 carries its own Status.
            Assert.Equal("false", rows[0]["isLeaf"]);
            Assert.Equal(new[] { "1", "1" }, rows.Skip(1).Select(r => (string)r["parent"]));
            Assert.Equal(new[] { "1", "1" }, rows.Skip(1).Select(r => (string)r["level"]));
            Assert.Equal("Checked", rows[1]["Status"]);
        }

        [Fact]
        public void PagesAreCountedAndSortedOnSearchFields()
        {
            // Two rows a page over six documents gives a total of 3 pages. Page 2, sorted by
            // amount from highest, holds documents 5 and 1.
            var result = site.GetJson<Dictionary<string, object>>("/Home/Search?rows=2&page=2&sidx=F_Amount&sord=desc");

            Assert.Equal(new[] { 5, 1 }, Ids("rows=2&page=2&sidx=F_Amount&sord=desc"));
            // sidx is accepted with or without the F_ prefix and gives the same order; Status is
            // sortable too.
            Assert.Equal(new[] { 5, 1 }, Ids("rows=2&page=2&sidx=Amount&sord=desc"));
            Assert.Equal(3, Convert.ToInt32(result["total"]));
            Assert.Equal(2, Convert.ToInt32(result["page"]));
            Assert.Equal(new[] { 6, 5, 4, 3, 2, 1 }, Ids("sidx=Status&sord=desc"));
            // Field values come back as strings, here the first row's invoice number.
            Assert.Equal("1001", Rows("F_Company=Acme+Corp").Cast<Dictionary<string, object>>().First()["F_InvoiceNo"]);
        }
    }

    [Collection("site")]
    public class DocumentTests
    {
        private readonly SiteFixture site;

        public DocumentTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void SectionHeadersListOnlySectionsWithAStoredFile()
        {
            // Only sections 1 and 2 of document 1 have a stored file. Document 2 has none and
            // returns an empty array.
            var sections = site.GetJson<object[]>("/Home/GetSectionHeaders?docId=1").Cast<Dictionary<string, object>>().ToArray();

            Assert.Equal(new[] { 1, 2 }, sections.Select(s => Convert.ToInt32(s["Number"])));
            Assert.Equal("Invoice 1001.txt", sections[0]["OriginalFilename"]);
            Assert.Empty(site.GetJson<object[]>("/Home/GetSectionHeaders?docId=2"));
        }

        [Fact]
        public void DocumentHistoryGivesEachWorkflowWithItsSteps()
        {
            // Each document has one workflow: document 1's is finished and document 2's is still
            // running. The decision sits on the second step of the first, and the reassignment on
            // the last step of the second.
            var finished = (Dictionary<string, object>)((object[])site.GetJson<Dictionary<string, object>>("/Home/GetDocumentHistory?docId=1")["Workflows"]).Single();
            var running = (Dictionary<string, object>)((object[])site.GetJson<Dictionary<string, object>>("/Home/GetDocumentHistory?docId=2")["Workflows"]).Single();
            var steps = ((object[])finished["Histories"]).Cast<Dictionary<string, object>>().ToArray();
            var decision = (Dictionary<string, object>)steps[1]["TaskDecision"];
            var reassign = (Dictionary<string, object>)((object[])running["Histories"]).Cast<Dictionary<string, object>>().Last()["ReasignDecision"];

            Assert.Equal("Invoice approval", finished["WfName"]);
            Assert.Equal(new[] { "1", "2", "3" }, steps.Select(s => (string)s["StepNumber"]));
            Assert.Equal("Processing document", steps[1]["Type"]);
            Assert.Equal("Decision", steps[1]["Description"]);
            // This local time depends on the TZ=UTC that SiteFixture sets for the site.
            Assert.Equal("01/17/2024 09:12", steps[1]["DateTimeString"]);
            // Display values of the decision fields in order: an integer, a decimal shown as
            // 120.50 and a text.
            Assert.Equal(new[] { "4711", "120.50", "Pay within 30 days" }, ((object[])decision["Fields"]).Cast<Dictionary<string, object>>().Select(f => (string)f["DisplayValue"]));
            // The first step has no decision, so its TaskDecision is null.
            Assert.Null(steps[0]["TaskDecision"]);
            Assert.Equal("In progress", running["EndDateString"]);
            Assert.Equal("Yes", reassign["MailSentString"]);
        }

        [Fact]
        public void OpeningASectionWithoutAFileDoesNothing()
        {
            // Section 3 has no stored file and section 9 does not exist; both give an empty body
            // rather than an error.
            Assert.Equal(string.Empty, site.Get("/Home/OpenDocument?docId=1&sectionNumber=3"));
            Assert.Equal(string.Empty, site.Get("/Home/OpenDocument?docId=1&sectionNumber=9"));
        }

        // Mono 6.8 answers Process.Start(file) of a file that is not executable with "Access
        // denied": its ShellExecuteEx finds xdg-open but returns before running it. A PDF goes to
        // the bundled viewer, whose Windows path arithmetic fails on a Unix path.
        [Theory]
        [InlineData(1, "Win32Exception")]
        [InlineData(2, "ArgumentOutOfRangeException")]
        public void OpeningAStoredSectionFailsOnThisHost(int section, string exception)
        {
            // WebClient turns the 500 status into a WebException. Its response body is read to
            // find the exception's type name.
            var error = Assert.Throws<WebException>(() => site.Get("/Home/OpenDocument?docId=1&sectionNumber=" + section));

            Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)error.Response).StatusCode);
            Assert.Contains(exception, new System.IO.StreamReader(error.Response.GetResponseStream()).ReadToEnd());
        }
    }

    [Collection("site")]
    public class ViewTests
    {
        private readonly SiteFixture site;

        public ViewTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TheMainPageHoldsTheSearchFieldsAndGridColumnsOfTheDialogs()
        {
            string page = site.Get("/");

            // The root URL and /Home/Index give the same page.
            Assert.Equal(page, site.Get("/Home/Index"));
            Assert.Contains("<h2 class=\"container-name\">Invoices</h2>", page);
            // Input names written by SearchDialogField: a plain field, range bounds, a date-time's
            // time box, a keyword textarea under its bare name, and the full-text box.
            Assert.Contains("name=\"F_Company\"", page);
            Assert.Contains("name=\"from_F_Amount\"", page);
            Assert.Contains("name=\"to_F_InvoiceDate\"", page);
            Assert.Contains("name=\"time_from_F_Received\"", page);
            Assert.Contains("<textarea rows=\"3\" name=\"Tags\">", page);
            Assert.Contains("name=\"fulltext_search\"", page);
            // Web.config sets no forum link.
            Assert.Contains("<a id=\"forum\" href=\"\" title=", page);
            // Column objects from the Index script data are matched as literal JSON, so their
            // property order and the width's string form matter.
            Assert.Contains("\"name\":\"F_Amount\",\"index\":\"F_Amount\",\"label\":\"Amount\"", page);
            Assert.Contains("\"name\":\"Status\",\"index\":\"Status\",\"label\":\"Status\"", page);
            Assert.Contains("\"name\":\"HasWorkflowHistory\",\"index\":\"HasWorkflowHistory\",\"label\":\" \",\"width\":\"60\",\"formatter\":\"wfImage\"", page);
            // The master's string resource writes the grid's scripts after the timepicker.
            Assert.Contains("jquery.timepicker.min.js\" type=\"text/javascript\"></script>\r\n    <script src=\"../../Scripts/i18n/grid.locale-en.js\"", page);
        }

        [Fact]
        public void TheWorkflowHistoryViewListsTheWorkflowNames()
        {
            string names = site.Get("/Home/GetDocumentWorkflowNames?docId=1");

            // Document 1's only workflow is listed with its id. Document 3 has no workflows, so
            // the list has no items.
            Assert.Contains("<a href=\"#\" data-workflow-id=\"1\">Invoice approval</a>", names);
            Assert.DoesNotContain("<li>", site.Get("/Home/GetDocumentWorkflowNames?docId=3"));
        }
    }
}
