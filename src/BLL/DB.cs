/*
 * Runs read-only queries against a Jet database through one shared OLE DB connection and returns
 * the results as DataTables. Query builds its WHERE clause from optional id lists and a keyword
 * string, GetSources and GetBadgeImages load rows for display, and CheckFiles compares deployment
 * rows with files on disk. Every method opens the shared connection on entry and closes it in a
 * finally block, so calls must run one after another, since opening a connection that is already
 * open throws.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Data;

namespace fenrezo.BLL
{
    public static class DB
    {
        /// <summary>
        /// |DataDirectory| is replaced at run time by the application domain's data directory, so
        /// the .mdb file is looked up there.
        /// </summary>
        public const String CONN_STRING = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=|DataDirectory|\fdot_tech.mdb; Persist Security Info=False";
        /// <summary>
        /// Created on first use by Connection and then reused by every method for the life of the
        /// process.
        /// </summary>
        private static OleDbConnection _connection;
        public static OleDbConnection Connection
        {
            get
            {
                if (_connection == null)
                {
                    _connection = new OleDbConnection(CONN_STRING);
                }
                return _connection;
            }
        }
        /// <summary>
        /// Returns vendor or non-vendor deployments, as chosen by Vendor, with their market
        /// availability text, sorted by name. Each non-empty id list must be satisfied, while the
        /// keyword terms form one group that any term in any searched field satisfies. A null list
        /// throws from Count() inside the try, and the finally still closes the connection.
        /// </summary>
        public static DataTable Query(
              IEnumerable<int> techCategories
            , IEnumerable<int> techFoundationalElements
            , IEnumerable<int> techReadiness
            , IEnumerable<int> techTypes
            , String keywordSearch = ""
            , bool Vendor = false)
        {
            DataTable DT = new DataTable();

            List<String> idFilterConditions = new List<string>();
            List<String> keywordSearchConditions = new List<string>();
            // Holds one LIKE pattern per ? placeholder, in the same order as
            // keywordSearchConditions, because OLE DB binds parameters by position.
            List<String> keywordSearchParameters = new List<string>();
            String idFilterConditionsStatement = String.Empty;
            String keywordSearchConditionsStatement = String.Empty;

            Connection.Open();
            try
            {
                #region Tech Readiness
                if (techReadiness.Count() > 0)
                {
                    // The ints are joined into the text, so {2,5} gives market_availability_id IN
                    // (2,5); an empty list adds no condition.
                    idFilterConditions.Add(String.Format("market_availability_id IN ({0})", String.Join(",", techReadiness)));
                }
                #endregion

                #region Tech Types
                if (techTypes.Count() > 0)
                {
                    // This filter and the two below go through link tables, keeping a deployment
                    // with at least one link row for any given id.
                    idFilterConditions.Add(String.Format("d.id in (select deployment_id from deployment_tech_placements where tech_placement_id IN ({0}))", String.Join(",", techTypes)));
                }
                #endregion

                #region Foundational Elements
                if (techFoundationalElements.Count() > 0)
                {

                    idFilterConditions.Add(String.Format("d.id in (select deployment_id from deployment_foundational_elements where foundational_element_id IN ({0}))", String.Join(",", techFoundationalElements)));
                }
                #endregion

                #region Tech Categories
                if (techCategories.Count() > 0)
                {
                    idFilterConditions.Add(String.Format("d.id in (select deployment_id from deployment_tech_categories where tech_category_id IN ({0}))", String.Join(",", techCategories)));
                }
                #endregion

                #region Full-text search
                if (!String.IsNullOrEmpty(keywordSearch))
                {
                    // Splitting on double quotes makes even-indexed pieces the unquoted text,
                    // broken into words at spaces, commas, semicolons and pipes, and odd-indexed
                    // pieces the quoted phrases, kept whole. For traffic "smart signal",bus the
                    // pieces are 'traffic ', 'smart signal' and ',bus', giving the terms traffic,
                    // smart signal and bus.
                    keywordSearch.Split('"')
                        .Select((_element, _index) => _index % 2 == 0 ? _element.Split(new char[]{' ',',',';','|'}, StringSplitOptions.RemoveEmptyEntries) : new string[] { _element })
                        .SelectMany(_element => _element)
                        .ToList()
                        .ForEach(_term =>
                            {
                                String _pattern = "%" + _term + "%";
                                keywordSearchConditions.Add("d.deployment_name LIKE ?");
                                keywordSearchConditions.Add("d.description LIKE ?");
                                keywordSearchConditions.Add("d.keywords LIKE ?");
                                keywordSearchConditions.Add("d.id in (SELECT deployment_id FROM deployment_tech_components dd INNER JOIN tech_components bb ON dd.tech_component_id = bb.id  WHERE bb.description LIKE ?)");
                                keywordSearchConditions.Add("d.id in (SELECT deployment_id FROM deployment_tech_placements dd INNER JOIN tech_placement bb ON dd.tech_placement_id = bb.id  WHERE bb.description LIKE ?)");
                                keywordSearchConditions.Add("d.id in (SELECT deployment_id FROM deployment_foundational_elements dd INNER JOIN foundational_elements bb ON dd.foundational_element_id = bb.id WHERE bb.description LIKE ?)");
                                keywordSearchConditions.Add("d.id in (SELECT deployment_id FROM deployment_tech_categories dd INNER JOIN tech_categories bb ON dd.tech_category_id = bb.id WHERE bb.description LIKE ?)");
                                // Adds this term's pattern until the counts match, which is seven
                                // copies per term; three terms give 21 placeholders and 21
                                // parameters.
                                while (keywordSearchParameters.Count < keywordSearchConditions.Count)
                                {
                                    keywordSearchParameters.Add(_pattern);
                                }
                            });
                    // Conditions are ORed, so one term matching one field is enough.
                    keywordSearchConditionsStatement = " AND (" + String.Join(" OR ", keywordSearchConditions) + ")";
                }
                #endregion

                if (idFilterConditions.Count > 0)
                {
                    // ID filters are ANDed, so a row must pass every supplied list.
                    idFilterConditionsStatement = " AND (" + String.Join(" AND ", idFilterConditions) + ")";
                }

                using (var CMD = Connection.CreateCommand())
                {
                    // Vendor is written in as a Jet boolean literal, and each appended group
                    // either starts with AND or is empty, so with no filters the clause is just
                    // is_vendor. Only the keyword group holds placeholders.
                    CMD.CommandText = String.Format(@"
SELECT
    d.*
    , ma.description as market_availability
FROM 
    deployments d 
    INNER JOIN
    market_availabilities ma
    on d.market_availability_id = ma.ID
WHERE
    is_vendor = {0} {1} {2}
ORDER BY
    d.deployment_name", Vendor ? "True" : "False", idFilterConditionsStatement, keywordSearchConditionsStatement);
                    foreach (String _parameter in keywordSearchParameters)
                    {
                        // OLE DB ignores the name; parameters must be added in the order their ?
                        // marks appear.
                        CMD.Parameters.AddWithValue("?", _parameter);
                    }
                    DT.Load(CMD.ExecuteReader());
                }
            }
            finally
            {
                Connection.Close();
            }
            return DT;
        }
        /// <summary>
        /// Returns link and description for one deployment's sources that have a link, splitting
        /// the stored link on '#'. Errors are swallowed, so the caller gets whatever rows loaded,
        /// possibly none.
        /// </summary>
        public static DataTable GetSources(int DeploymentId)
        {
            DataTable Sources = new DataTable("sources");
            Connection.Open();
            try
            {
                using (var CMD = Connection.CreateCommand())
                {
                    CMD.CommandText = @"
SELECT
    [link]
    , source_description
FROM
    deployment_sources
WHERE
    deployment_id = @deployment_id
    AND [link] IS NOT NULL";
                    // OLE DB binds by position, so the name only needs to pair one placeholder
                    // with one parameter.
                    CMD.Parameters.AddWithValue("@deployment_id", DeploymentId);
                    Sources.Load(CMD.ExecuteReader());

                    foreach (DataRow dr in Sources.Rows)
                    {
                        // Empty pieces are dropped: '#abc#' gives just abc, and 'abc#def#' gives
                        // abc and def; a link of only '#' characters is left unchanged.
                        String[] LinkParts = dr["link"].ToString().Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                        if (LinkParts.Length == 0)
                        {
                            continue;
                        }
                        dr["link"] = LinkParts[0];

                        // An existing description is kept; a missing one takes the second piece,
                        // or the first when there is only one, so 'abc#def#' yields def.
                        if (Convert.IsDBNull(dr["source_description"]) && LinkParts.Length > 0)
                        {
                            dr["source_description"] = LinkParts.Length > 1 ? LinkParts[1] : LinkParts[0];
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                Connection.Close();
            }
            return Sources;
        }
        /// <summary>
        /// Returns every column of the vwDeploymentImages view; any error yields an empty or partly
        /// loaded table instead of an exception.
        /// </summary>
        public static DataTable GetBadgeImages()
        {
            DataTable Images = new DataTable("images");
            Connection.Open();
            try
            {
                using (var CMD = Connection.CreateCommand())
                {
                    CMD.CommandText = @"
SELECT
    *
FROM
    vwDeploymentImages";
                    Images.Load(CMD.ExecuteReader());
                }
            }
            catch (Exception) { }
            finally
            {
                Connection.Close();
            }
            return Images;
        }
        /// <summary>
        /// Returns true only if every non-vendor deployment's document is found. With no such
        /// deployments, the result is true; a failed query gives false.
        /// </summary>
        public static bool CheckFiles()
        {
            bool FilesExist = true;
            DataTable Deployments = new DataTable();
            Connection.Open();
            try
            {
                using (var CMD = Connection.CreateCommand())
                {
                    CMD.CommandText = @"
SELECT
    id, document_name
FROM
    deployments
WHERE
    is_vendor = False";
                    Deployments.Load(CMD.ExecuteReader());
                    foreach (DataRow _r in Deployments.Rows)
                    {
                        // Column 1 is document_name by its place in the select list, and the
                        // relative path resolves against the current directory. A null name
                        // becomes an empty string, leaving just Documents, a directory, for which
                        // File.Exists returns false.
                        String path = System.IO.Path.Combine("Documents", _r[1].ToString());
                        // Once any file is missing the result stays false, though the loop still
                        // checks every row.
                        FilesExist &= System.IO.File.Exists(path);
                    }
                }
            }
            catch (Exception) { FilesExist = false; }
            finally
            {
                Connection.Close();
            }
            return FilesExist;
        }

    }
}
