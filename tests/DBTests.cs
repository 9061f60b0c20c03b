/*
 * Runs the fenrezo.BLL DB queries against a small SQLite file that is rebuilt for every test. The
 * constructor makes a fresh temp folder, points DataDirectory and the working directory at it,
 * builds fdot_tech.mdb from the schema script, and seeds four deployments with their lookup and
 * link rows. Dispose releases pooled connections and then deletes the folder. The tests check
 * filtering, keyword search, source splitting, badges, the file check, failure recovery and URL
 * building against those fixed rows.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using fenrezo.BLL;
using Microsoft.Data.Sqlite;
using Xunit;

// DB shares one connection, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fenrezo.Tests
{
    /// <summary>
    /// Each test gets a database built from src/fdot_tech.sql in a new DataDirectory, which is
    /// also the working directory.
    /// </summary>
    public class DBTests : IDisposable
    {
        /// <summary>
        /// An empty id array means no filter of that kind, and this one instance is shared by every
        /// call.
        /// </summary>
        private static readonly int[] None = new int[0];
        /// <summary>
        /// A GUID name gives each test its own folder, so one test's writes never reach another
        /// test's database.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DBTests()
        {
            // Documents must exist before the file-check test writes into it by a relative path.
            Directory.CreateDirectory(Path.Combine(_directory, "Documents"));
            // Queries resolve their data directory from this AppDomain value, so they open this
            // test's file.
            AppDomain.CurrentDomain.SetData("DataDirectory", _directory);
            // Relative paths such as Documents resolve against this folder.
            Directory.SetCurrentDirectory(_directory);
            // Writes the file directly through SQLite, outside DB, so every seed row is in place
            // before a query opens it.
            using (var _db = new SqliteConnection("Data Source=" + Path.Combine(_directory, "fdot_tech.mdb")))
            {
                _db.Open();
                // The schema script sits next to the test assembly and runs as a single command
                // text that may hold several statements.
                Execute(_db, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "fdot_tech.sql")));
                Insert(_db, "market_availabilities", 1, "Research Prototype");
                Insert(_db, "market_availabilities", 2, "Pilot Ready");
                Insert(_db, "tech_categories", 1, "Mobility", "Mobility_Badge");
                Insert(_db, "tech_categories", 2, "Safety", "Safety_Badge");
                Insert(_db, "tech_placement", 1, "On Vehicle");
                Insert(_db, "tech_placement", 2, "Roadside");
                Insert(_db, "foundational_elements", 1, "Communications");
                Insert(_db, "tech_components", 1, "Camera");
                // Values bind by position to the table's columns in schema order. The two true
                // rows form the vendor set, and the two false rows carry the pdf names that the
                // file check needs.
                Insert(_db, "deployments", 1, "Bus Tracker", "GPS location of buses", "avl", 1, true, null);
                Insert(_db, "deployments", 2, "Crossing Alert", "Warns drivers", "pedestrian", 2, true, null);
                Insert(_db, "deployments", 3, "Fare Study", "A review of smart cards", "fare", 1, false, "fare.pdf");
                Insert(_db, "deployments", 4, "Priority Study", "smart signal review", "tsp", 2, false, "priority.pdf");
                // Category 1 holds deployments 1 and 3, and category 2 holds 2 and 4, so each flag
                // has one deployment in each category.
                foreach (var _link in new[] { new object[] { 1, 1 }, new object[] { 2, 2 }, new object[] { 3, 1 }, new object[] { 4, 2 } })
                {
                    Insert(_db, "deployment_tech_categories", _link);
                }
                // Only deployment 2 has placement 2, only 3 has a placement 1 and a component, and
                // only 1 has a foundational element, so each search term points to a single row.
                Insert(_db, "deployment_tech_placements", 2, 2);
                Insert(_db, "deployment_tech_placements", 3, 1);
                Insert(_db, "deployment_foundational_elements", 1, 1);
                Insert(_db, "deployment_tech_components", 3, 1);
                // Deployment 1's four sources are a link with a # description, a bare link, a link
                // whose # part yields to a stored description, and a row with no link.
                Insert(_db, "deployment_sources", 1, "http://tracker.example#Website", null);
                Insert(_db, "deployment_sources", 1, "brochure.pdf", null);
                Insert(_db, "deployment_sources", 1, "sheet.pdf#ignored", "Data Sheet");
                Insert(_db, "deployment_sources", 1, null, "no link");
            }
        }

        public void Dispose()
        {
            // Pooled connections keep the file open; clearing them lets the folder be deleted.
            SqliteConnection.ClearAllPools();
            // Moves the working directory out of the folder before the folder is deleted.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(_directory, true);
        }

        private static void Execute(SqliteConnection db, string sql, params object[] values)
        {
            using (var _command = db.CreateCommand())
            {
                _command.CommandText = sql;
                for (int _index = 0; _index < values.Length; _index++)
                {
                    _command.Parameters.AddWithValue("@p" + _index, values[_index] ?? DBNull.Value);
                }
                _command.ExecuteNonQuery();
            }
        }

        private static void Insert(SqliteConnection db, string table, params object[] values)
        {
            // Writes one placeholder per value; three values, for example, give VALUES
            // (@p0,@p1,@p2).
            Execute(db, "INSERT INTO " + table + " VALUES (" + string.Join(",", values.Select((_value, _index) => "@p" + _index)) + ")", values);
        }

        private static string[] Names(DataTable table)
        {
            // Casts deployment_name to string, so a result that lacks the column throws here.
            return table.Rows.Cast<DataRow>().Select(_row => (string)_row["deployment_name"]).ToArray();
        }

        /// <summary>
        /// Runs a keyword search with every id filter empty; vendor defaults to false, which
        /// selects the literature-review rows.
        /// </summary>
        private static string[] Search(string keywords, bool vendor = false)
        {
            return Names(DB.Query(None, None, None, None, keywords, vendor));
        }

        [Fact]
        public void NoFilterReturnsEveryRowOfTheVendorFlagByName()
        {
            // Empty keywords apply no keyword filter, and rows are expected in name order with the
            // market availability name joined in.
            DataTable _vendors = DB.Query(None, None, None, None, "", true);
            Assert.Equal(new[] { "Bus Tracker", "Crossing Alert" }, Names(_vendors));
            Assert.Equal("Research Prototype", _vendors.Rows[0]["market_availability"]);
            // The short overload is expected to return the false-flag rows.
            Assert.Equal(new[] { "Fare Study", "Priority Study" }, Names(DB.Query(None, None, None, None)));
        }

        [Fact]
        public void EachFilterKindNarrowsByItsOwnTable()
        {
            // Each argument position is a separate filter kind; against the seeded links, each id
            // given here leaves one vendor row.
            Assert.Equal(new[] { "Crossing Alert" }, Names(DB.Query(new[] { 2 }, None, None, None, "", true)));
            Assert.Equal(new[] { "Bus Tracker" }, Names(DB.Query(None, new[] { 1 }, None, None, "", true)));
            Assert.Equal(new[] { "Crossing Alert" }, Names(DB.Query(None, None, new[] { 2 }, None, "", true)));
            Assert.Equal(new[] { "Crossing Alert" }, Names(DB.Query(None, None, None, new[] { 2 }, "", true)));
        }

        [Fact]
        public void KindsAreAndedAndIdsOfOneKindOred()
        {
            // Ids of one kind are ORed, so categories 1 and 2 match both vendor rows; adding
            // market availability 1 ANDs the result down to Bus Tracker.
            Assert.Equal(new[] { "Bus Tracker", "Crossing Alert" }, Names(DB.Query(new[] { 1, 2 }, None, None, None, "", true)));
            Assert.Equal(new[] { "Bus Tracker" }, Names(DB.Query(new[] { 1, 2 }, None, new[] { 1 }, None, "", true)));
            // Category 1 holds deployments 1 and 3, while the fourth kind's id 2 holds only
            // deployment 2, so the AND leaves nothing.
            Assert.Empty(Names(DB.Query(new[] { 1 }, None, None, new[] { 2 }, "", true)));
        }

        [Fact]
        public void KeywordsSplitOnSeparatorsAndKeepQuotedPhrasesWhole()
        {
            // A quoted phrase is one term. Unquoted, each word matches on its own, so "smart" also
            // catches Fare Study's description.
            Assert.Equal(new[] { "Priority Study" }, Search("\"smart signal\""));
            Assert.Equal(new[] { "Fare Study", "Priority Study" }, Search("smart signal"));
            // Commas, semicolons and bars also split terms, and the terms are ORed, so only "fare"
            // finds a row.
            Assert.Equal(new[] { "Fare Study" }, Search("nothing,fare;none|zero"));
            // AVL matches the lower-case keyword avl, so matching ignores case.
            Assert.Equal(new[] { "Bus Tracker" }, Search("AVL", true));
        }

        [Fact]
        public void EachTermIsMatchedInTheSevenPlaces()
        {
            // Camera reaches Fare Study only through its component link, and Vehicle only through
            // placement 1.
            Assert.Equal(new[] { "Fare Study" }, Search("Camera"));
            Assert.Equal(new[] { "Fare Study" }, Search("Vehicle"));
            Assert.Equal(new[] { "Bus Tracker" }, Search("Communications", true));
            // Safety matches category 2's name, which among the false-flag rows leaves only
            // Priority Study.
            Assert.Equal(new[] { "Priority Study" }, Search("Safety"));
            Assert.Equal(new[] { "Crossing Alert" }, Search("drivers", true));
        }

        [Fact]
        public void SourcesSplitLinkAndDescriptionOnHash()
        {
            // A # splits the link from its description, a stored description wins over the # part,
            // a bare link serves as its own description, and the row with no link is dropped.
            DataTable _sources = DB.GetSources(1);
            var _rows = _sources.Rows.Cast<DataRow>().Select(_row => _row["link"] + " | " + _row["source_description"]);
            Assert.Equal(new[] { "http://tracker.example | Website", "brochure.pdf | brochure.pdf", "sheet.pdf | Data Sheet" }, _rows);
            // A deployment with no sources gives an empty table, not an error.
            Assert.Empty(DB.GetSources(2).Rows);
        }

        [Fact]
        public void BadgesAreTheImagesOfEachDeploymentsCategories()
        {
            // Deployment 4 is only in category 2, so it has exactly one badge.
            DataRow[] _badges = DB.GetBadgeImages().Select("ID = 4");
            Assert.Equal("Safety_Badge", Assert.Single(_badges)["ImageName"]);
        }

        [Fact]
        public void CheckFilesNeedsEveryLitReviewDocument()
        {
            // Only one of the two review documents exists at this point, so the check fails until
            // the second is written.
            File.WriteAllText(Path.Combine("Documents", "fare.pdf"), "");
            Assert.False(DB.CheckFiles());
            File.WriteAllText(Path.Combine("Documents", "priority.pdf"), "");
            Assert.True(DB.CheckFiles());
        }

        [Fact]
        public void AMissingDatabaseFailsTheSearch()
        {
            // With the file gone, the query is expected to throw rather than create an empty
            // database.
            File.Delete(Path.Combine(_directory, "fdot_tech.mdb"));
            Assert.ThrowsAny<Exception>(() => DB.Query(None, None, None, None));
        }

        [Fact]
        public void AFailedSearchLeavesTheNextOneWorking()
        {
            using (var _db = new SqliteConnection("Data Source=" + Path.Combine(_directory, "fdot_tech.mdb")))
            {
                _db.Open();
                // Dropping a link table makes the category-filtered query fail while the
                // unfiltered one still works, which shows that the shared connection is still
                // usable after an error.
                Execute(_db, "DROP TABLE deployment_tech_categories");
            }
            Assert.ThrowsAny<Exception>(() => DB.Query(new[] { 1 }, None, None, None));
            Assert.Equal(new[] { "Fare Study", "Priority Study" }, Names(DB.Query(None, None, None, None)));
        }

        [Fact]
        public void UrlsOpenWebsitesAsIsAndFilesUnderTheBaseDocumentUrl()
        {
            // Website sources pass through unchanged; other files are placed under Abstracts for
            // vendor rows and under Documents otherwise, both below the base document URL.
            Assert.Equal("http://tracker.example", QueryResult.GetUrl(true, "Website", "http://tracker.example"));
            Assert.Equal("http://documents.example/TTAFT/Abstracts/brochure.pdf", QueryResult.GetUrl(true, "Brochure", "brochure.pdf"));
            Assert.Equal("http://documents.example/TTAFT/Documents/fare.pdf", QueryResult.GetUrl(false, "Website", "fare.pdf"));
        }
    }
}
