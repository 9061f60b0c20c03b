/*
 * Builds a full link from a stored one: vendor "Website" entries pass through unchanged, other
 * vendor entries go under Abstracts/ and non-vendor entries under Documents/, both after the
 * configured base URL.
 */
using System;

namespace fenrezo.BLL
{
    public class QueryResult
    {
        public static string GetUrl(bool isvendor, string description, string url){
        string temURL = String.Empty;
            if (isvendor)
            {
                // The comparison is exact and case-sensitive, so "website" takes the Abstracts
                // path.
                if(description == "Website")
                {
                    temURL = url;
                }
                else
                {
                    temURL = Properties.Settings.Default.BaseDocumentURL + "Abstracts/" + url;
                }
            }
            else
            {
                temURL = Properties.Settings.Default.BaseDocumentURL + "Documents/" + url;
            }

            return temURL;
        }
    }
}
