using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Only static functions to parse "AAA, BBB" lines separated by commas and
/// convert them directly to values that match the headers in a dictionary of strings
/// that can be later transformed.
/// </summary>
public static class CSVParser
{
    /// <summary>
    /// Parses the data and puts the first two cells of every row into a single dictionary of strings.
    /// </summary>
    public static void Parse(string data, out Dictionary<string, string> dictionary)
    {
        List<List<string>> list;
        Parse(data, out list);
        dictionary = new Dictionary<string, string>();
        foreach (List<string> inner in list)
        {
            if (inner.Count >= 2)
            {
                string name = inner[0].ToLower().Trim();
                if (!dictionary.ContainsKey(name))
                {
                    dictionary.Add(name, inner[1]);
                }
            }
        }
    }

    public static void Parse(string data, out List<List<string>> list)
    {
        // Create a new delimiter string, then build our regex.
        string delimiter = ",";
        string csvSplit = "(\\" + delimiter + "|\\r?\\n|\\r|^)(?:\"([^\"]*(?:\"\"[^\"]*)*)\"|([^\"\\" + delimiter + "\\r\\n]*))";
        //                                     |               |              +--------------------+                +------+
        //                                     |               |               Must be quoted.                    Unquoted. Cannot already
        //                                     |               |                                                            be quoted.
        //                                     |            ^="|             Delimiter, newline or start.
        //                                     |
        //                                     Delimiter is in group 1. Could be empty if at start.         

        list = new List<List<string>>();
        list.Add(new List<string>());
        // Now run through every match (that is, every cell).
        foreach (Match match in Regex.Matches(data, csvSplit, RegexOptions.IgnoreCase))
        {
            string matched_delimiter = match.Groups[1].Value;

            // Have we reached a new row? If the matched delimiter has length > 0 and is not
            // our normal single delimiter (that would mean it is empty to parse, has the
            // start of file, or a linebreak), then it is a new row.
            if (matched_delimiter.Length > 0 && matched_delimiter != delimiter)
            {
                // Insert new row into your structure of choice (matrix / table / whatever).
                list.Add(new List<string>());
            }
            
            string matched_element;
            if (match.Groups[2].Value.Length > 0)
            {
                // Was quoted. Must un-escape.
                matched_element = match.Groups[2].Value.Replace("\"\"", "\"");
            }
            else if (match.Groups[3].Value.Length > 0)
            {
                // Was non-quoted.
                matched_element = match.Groups[3].Value;
            }
            else
            {
                // Was empty.
                matched_element = string.Empty;
            }
            if (matched_element != null)
            {
                list[list.Count - 1].Add(matched_element); 
                // Insert into your structure as above. Your function presumably returns some
                // matrix of all elements read from the CSV file.
            }
        }
    }
}
