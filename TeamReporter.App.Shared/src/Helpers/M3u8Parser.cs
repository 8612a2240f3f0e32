/*
 * Pulls the media entries out of M3U8 playlist text held since construction. Parse requires the
 * first line to be exactly #EXTM3U, then returns, in order and as written, each untagged line that
 * follows an #EXTINF tag. Lines after other tags are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TeamReporter.App.Shared.Helpers
{
    public class M3u8Parser
    {
        public List<string> Parse()
        {
            if (content == null)
                throw new Exception("run Load first");

            // Stripping \r makes CRLF and LF text split alike:
            // "#EXTM3U\r\n#EXTINF:10,\r\nseg0.ts\r\n" gives four lines, the last one empty, and
            // the result ["seg0.ts"].
            var lines = content.Replace("\r", string.Empty).Split(new[] { '\n' });
            var files = new List<string>();

            // Split yields at least one element, so empty text still reaches the header check and
            // throws there.
            if (lines.Any())
            {
                if (lines[0] != "#EXTM3U")
                    throw new InvalidOperationException("The provided URL does not link to a well-formed M3U8 playlist.");

                var getNext = false;
                var nextUrl = string.Empty;

                // Parse each line in the file, starting at line 1.
                for (var i = 1; i < lines.Length; i++)
                {
                    var line = lines[i];

                    if (line.StartsWith("#"))
                    {
                        var newLine = line.Substring(1);

                        // Only the text before the first colon is compared, so an "#EXTINF" tag
                        // without a colon does not start an entry.
                        if (newLine.Contains(':'))
                        {
                            var parts = newLine.Split(new char[] { ':' });
                            var name = parts[0];
                            var propertiesConcat = parts[1];

                            // If this line marks the beginning of an entry, mark the next line as its location.
                            if (name == "EXTINF")
                            {
                                getNext = true;
                            }
                        }
                    }
                    else
                    {
                        // getNext allows one entry per #EXTINF tag; a blank line right after the
                        // tag would itself be taken as the entry.
                        if (getNext)
                        {
                            nextUrl = line;
                            getNext = false; // Clear for the next entry.

                            files.Add(nextUrl);
                        }
                    }
                }
            }

            return files;
        }


        public M3u8Parser(string m3u8)
        {
            if (m3u8 == null)
                throw new Exception("can not load null playlist");

            content = m3u8;
        }
        
        private string content;
    }
}
