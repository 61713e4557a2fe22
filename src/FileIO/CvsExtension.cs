using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using MinPhase.Types;
using MinPhase;

namespace MinPhase.FileIO
{
    /// <summary>
    /// A helper class to provide some reusable functionality for 
    /// reading comma separated value (csv) files.
    /// </summary>
    class CvsExtension
    {
        /// <summary>
        /// Static state is shared by every import; each import resets it at its start.
        /// </summary>
        private static bool valid = false;
        private static string firstComment = null;

        /// <summary>
        /// This method will read a provided file path and return a point file
        /// with one or more columns of data (starting with frequency) and will also return 
        /// a complex or double dictionary.
        /// </summary>
        /// <param name="fileName">The full path and filename combined.</param>
        /// <param name="transferFunction_DD">[OUTPUT] The dictionary</param>
        public static Tuple<bool, string> ImportFromCsv(string fileName, out DoubleDictionary transferFunction_DD)
        {
            valid = false;
            firstComment = null;
            transferFunction_DD = new DoubleDictionary();
            using (StreamReader reader = File.OpenText(fileName))
            {
                try
                {
                    string line = "";

                    while (!reader.EndOfStream)
                    {
                        line = reader.ReadLine();

                        // get the first line of comments and save it as the description
                        // if there are more than one, ignore them.
                        if (Regex.Matches(line, @"[*]").Count > 0)
                        {
                            if (firstComment == null & line != null)
                            {
                                firstComment = line;
                            }
                            else
                            {
                                firstComment = null;
                            }
                            continue;
                        }
                        string[] split;
                        var useLine = SplitCheck(fileName, line, out split);
                        if (!useLine) continue;

                        var freq = Convert.ToDouble(split[0]);
                        var mag = Convert.ToDouble(split[1]);
                        var phs = (Convert.ToDouble(split[2]) * Math.PI / 180);

                        transferFunction_DD.Add(freq, new double[] { mag, phs });
                        valid = true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(string.Format("Error reading file {0}: {1}.\nCannot continue.", fileName, e));
                    valid = false;
                }
            }
            // Status carries the validity flag and comment line.
            return Tuple.Create(Status.Item1, Status.Item2);
        }
        public static (bool,string) Status { get { return (valid, firstComment); } }
        /// <summary>
        /// This method will read a provided file path and return a point file
        /// with one or more columns of data (starting with frequency) and will also return 
        /// a complex or double dictionary. Duplicate samples are removed prior to interpolation.
        /// </summary>
        /// <param name="fileName">The full path and filename combined.</param>
        /// <param name="transferFunction_DD">[OUTPUT] The dictionary</param>
        public static Tuple<bool,string> Import(string fileName, out DoubleDictionary transferFunction_DD)
        {
            valid = false;
            firstComment = null;
            transferFunction_DD = new DoubleDictionary();
            using (StreamReader reader = File.OpenText(fileName))
            {
                try
                {
                    string line = "";
                    int prevIndex = 0;
                    while (!reader.EndOfStream)
                    {
                        int index = 0;
                        line = reader.ReadLine();
                        // get the first line of comments and save it as the description
                        // if there are more than one, ignore them.
                        if (Regex.Matches(line, @"[*]").Count > 0)
                        {
                            if (firstComment == null & line != null)
                            {
                                firstComment = line;
                            }
                            else
                            {
                                firstComment = null;
                            }
                            continue;
                        }
                        string[] split;
                        var useLine = SplitCheck(fileName, line, out split);
                        if (!useLine) continue;

                        var freq = Convert.ToDouble(split[0]);
                        var mag = Convert.ToDouble(split[1]);
                        var phs = (Convert.ToDouble(split[2]) * Math.PI / 180);

                        // Samples falling on the same grid point as the previous kept one are
                        // dropped, so only the first of each cluster survives.
                        index = Utils.FindClosestIndex(freq, FrequencyRange.DynamicFreqs);

                        // Index 0 never counts as a previous point, so every sample that maps to
                        // the lowest grid point is kept.
                        if(prevIndex == 0 || prevIndex != index)
                        {
                            prevIndex = index;
                            transferFunction_DD.Add(freq, new double[] { mag, phs });
                        }
                        // Set on the first parsed data line; a file with only comments or rejected
                        // lines leaves it false.
                        valid = true;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(string.Format("Error reading file {0}: {1}.\nCannot continue.", fileName, e));
                    valid = false;
                }
            }
            return Tuple.Create(Status.Item1, Status.Item2);
        }

        private static bool SplitCheck(string filename, string input, out string[] split)
        {
            split = null;
            input = input.Trim();

            string separator;
            bool b;
            // Separators are tried in order and must occur exactly twice, meaning three columns;
            // tabs are already caught by the whitespace test.
            if (Regex.Matches(input, @",").Count == 2)
            {
                separator = @",";
            }
            else if (Regex.Matches(input, @"[\s]+").Count == 2)
            {
                separator = @"[\s]+";
            }
            else if (Regex.Matches(input, @"\t").Count == 2)
            {
                separator = @"\t";
            }
            else
            {
                // quit gracefully
                var message = "Failure to find column separator for a data column in file\n" + filename;
                MessageBox.Show(message);
                return false;
            }

            string[] results = Regex.Split(input, separator);
            if (!(results.GetLength(0) == 3))
            {
                var message = "Failure due to number of data columns not exactly three.\n" + filename;
                MessageBox.Show(message);
                return false;
            }
            else if (!(results[0] != null && results[1] != null) || results[2] == null)
            {
                var message = "Failure due to data not found for one or more columna.\nData for the line is " + input + "\nFilename is \n" + filename;
                MessageBox.Show(message);
                return false;
            }
            b = double.TryParse(results[0], out var res);
            if (!b) { return false; }

            // set references of provided values and return
            split = results;
            return true;
        }
    }
}
