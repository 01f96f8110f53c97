/*
 * Keeps a sorted map from code text to description, fills it from a plain text file of "code
 * description" lines and writes it back in the same format. loadObdCodes drives the read:
 * openInFile picks the file and records it in actualFile, loadCodes replaces the map with what it
 * parses, and closeInFile releases the reader. The parameterless save writes to actualFile, so it
 * relies on a file having been opened before. Codes can also be merged in from another dictionary
 * or added one at a time. Progress messages are sent to the owning CanMain through appendText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace CanApp.DataMgmt
{
    public class ObdCodeFileAccess
    {
        /// <summary>
        /// Used only to report progress text through appendText.
        /// </summary>
        CanMain parent;
        /// <summary>
        /// Can be null after construction with newList false; addCodes and add create it on demand,
        /// and loadCodes replaces it entirely.
        /// </summary>
        public SortedDictionary<string, string> obdcodes { get; private set; }
        /// <summary>
        /// Path of the last file opened for reading; it stays null until openInFile succeeds.
        /// </summary>
        public string actualFile { get; private set; }

        /// <summary>
        /// Passing newList false leaves the map null, for callers that will fill it by loading a
        /// file.
        /// </summary>
        public ObdCodeFileAccess(CanMain parent, bool newList)
        {
            this.parent = parent;
            if (newList)
            {
                this.obdcodes = new SortedDictionary<string, string>();
            }
            else
            {
                this.obdcodes = null;
            }
            this.actualFile = null;
        }

        public ObdCodeFileAccess(CanMain parent, SortedDictionary<string, string> addCodes)
        {
            this.parent = parent;
            this.obdcodes = new SortedDictionary<string, string>(addCodes);
            this.actualFile = null;
        }

        /// <summary>
        /// Merging keeps existing entries: a code already present is skipped, so an existing
        /// "P0100" keeps its own description. A null argument only makes sure the map exists.
        /// </summary>
        public void addCodes(SortedDictionary<string, string> addCodes)
        {
            if (this.obdcodes == null)
            {
                this.obdcodes = new SortedDictionary<string, string>();
            }
            if (addCodes != null)
            {
                foreach (string code in addCodes.Keys)
                {
                    if (!obdcodes.ContainsKey(code))
                    {
                        obdcodes.Add(code, addCodes[code]);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike addCodes, SortedDictionary.Add throws ArgumentException when the code is already
        /// present.
        /// </summary>
        public void add(string code, string description)
        {
            if (this.obdcodes == null)
            {
                this.obdcodes = new SortedDictionary<string, string>();
            }
            obdcodes.Add(code, description);
        }

        public void save()
        {
            save(actualFile);
        }
        /// <summary>
        /// Each entry is written as the key, one space, then the description, which is the form
        /// loadCodes reads back by splitting at the first space. The finally block closes the
        /// writer even when a write throws, and the exception still reaches the caller.
        /// </summary>
        public void save(string filename)
        {
            parent.appendText("Saving OBD codes to file : " + filename + "\r\n");
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(filename);
                List<string> ss = new List<string>();

                foreach (string codeKey in obdcodes.Keys)
                {
                    sw.WriteLine(codeKey + " " + obdcodes[codeKey]);
                }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        #region Load obdcodes
        /// <summary>
        /// With specificFile true the exact path is read; otherwise only its file name is searched
        /// for. If no file can be opened, the map and actualFile keep their previous contents.
        /// </summary>
        public void loadObdCodes(string codefile, bool specificFile)
        {
            StreamReader sr = openInFile(codefile, specificFile);
            if (sr != null)
            {
                try
                {
                    loadCodes(sr);
                }
                finally
                {
                    closeInFile(sr);
                }
            }
        }

        StreamReader openInFile(string codefile, bool specificFile)
        {
            StreamReader sr = null;

            // The directory part is dropped for the search, so "C:\x\codes.txt" is looked up as
            // "codes.txt" in both locations.
            string filename = Path.GetFileName(codefile);
            // CodeBase is a URI, and Uri.LocalPath turns it into a file system path to the running
            // assembly.
            string ubin = new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
            string bindir = Path.GetDirectoryName(ubin);
            string bfile = Path.Combine(bindir, filename);

            parent.appendText("Loading OBD data from file from the first match in one of:\r\n");
            parent.appendText(" 1. '" + CanMain.DATA_FILE_DIR + filename + "'. (Common Application data directory for all users)\r\n");
            parent.appendText(" 2. '" + bfile + "'. (Directory of the application binaries, permissions may prohibit saving updates)\r\n");

            try
            {
                // The StreamReader constructor throws when a file can't be opened, so actualFile
                // is assigned only after an open succeeds. The outer catch turns any failure into
                // a null return.
                if (specificFile)
                {
                    sr = new StreamReader(codefile);
                    actualFile = codefile;
                }
                else
                {
                    // The data directory is tried first, and the binary directory only if that
                    // open throws.
                    try
                    {
                        sr = new StreamReader(CanMain.DATA_FILE_DIR + filename);
                        actualFile = CanMain.DATA_FILE_DIR + filename;
                    }
                    catch
                    {
                        // Not found the first location, try the other one.
                        sr = new StreamReader(bfile);
                        actualFile = bfile;
                    }
                }
                parent.appendText("Found file : " + actualFile + "\r\n");
            }
            catch
            {
            }
            return sr;
        }

        /// <summary>
        /// A file with no usable lines leaves an empty map. For example, the line "p0101 Mass air
        /// flow" gives the key "P0101" with the value "Mass air flow". Empty lines, lines starting
        /// with ';' and lines whose first space is at index 0 or missing are skipped, and for
        /// repeated codes the first occurrence wins.
        /// </summary>
        void loadCodes(StreamReader sr)
        {
            string s = "";
            obdcodes = new SortedDictionary<string, string>();

            while ((s = sr.ReadLine()) != null)
            {
                if (s.Length > 0 && !s.StartsWith(";"))
                {
                    int space = s.IndexOf(' ');
                    if (space > 0)
                    {
                        string code = s.Substring(0, space);
                        // Upper-casing makes "p0101" and "P0101" the same key, so a later save
                        // writes the upper-case form.
                        code = code.ToUpper();
                        if (!obdcodes.ContainsKey(code))
                        {
                            try
                            {
                                obdcodes.Add(code, s.Substring(space + 1));
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Exceptions from Close are caught so that loadObdCodes' finally block doesn't raise while
        /// closing.
        /// </summary>
        void closeInFile(StreamReader sr)
        {
            try
            {
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
            }
            catch
            {
            }
        }
        #endregion Load obdcodes
    }
}
