/*
 * Wraps text into rows by character count, filling each row with whole words and cutting any word
 * longer than a row.
 */
using System;
using System.Collections.Generic;

namespace TeamReporter.App.Shared.Helpers
{
    public static partial class FFMpegHelper
    {
        /// <summary>
        /// Breaks a text into rows of at most maxCharsInRow characters, at spaces where it can;
        /// a single word longer than a row is cut.
        /// </summary>
        public static List<string> SplitTextByMaxWidth(string text, int maxCharsInRow)
        {
            var rows = new List<string>();
            // Spaces and line breaks all separate words, and runs of them collapse, so the text's
            // own line breaks are not kept.
            var words = (text ?? string.Empty).Split(new[] { ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            var row = string.Empty;

            foreach (var word in words)
            {
                var rest = word;
                // A long word first closes the open row, then gives full-width pieces: width 4 and
                // "abcdefghij" give "abcd" and "efgh" and leave "ij".
                while (rest.Length > maxCharsInRow)
                {
                    if (row.Length > 0)
                    {
                        rows.Add(row);
                        row = string.Empty;
                    }
                    rows.Add(rest.Substring(0, maxCharsInRow));
                    rest = rest.Substring(maxCharsInRow);
                }

                if (row.Length == 0)
                {
                    row = rest;
                }
                else if (row.Length + 1 + rest.Length <= maxCharsInRow)
                {
                    row += " " + rest;
                }
                else
                {
                    rows.Add(row);
                    row = rest;
                }
            }

            // Empty or blank text still returns one empty row.
            if (row.Length > 0 || rows.Count == 0)
            {
                rows.Add(row);
            }

            return rows;
        }
    }
}
