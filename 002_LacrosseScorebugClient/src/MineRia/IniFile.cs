/*
 * Reads and writes single settings by loading all lines, finding the section header, then finding
 * the key within that section's span. A missing file reads as empty, so every read gives its
 * default and the first write creates the file. The typed overloads go through the string forms.
 * ReadValueSaveIfMissing writes the default back, so the file comes to hold every setting asked
 * for.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MineRia
{
    /// <summary>
    /// A settings file of "[Section]" lines followed by "Key=Value" lines. Section and key names
    /// match without regard to case. Every call reads or rewrites the whole file.
    /// </summary>
    public class IniFile
    {
        private string m_strPath;

        public IniFile(string strPath)
        {
            m_strPath = strPath;
        }

        public string ReadValue(string strSection, string strKey, string strDefault)
        {
            string strValue;
            return TryReadValue(strSection, strKey, out strValue) ? strValue : strDefault;
        }

        public string ReadValueSaveIfMissing(string strSection, string strKey, string strDefault)
        {
            string strValue;
            // A key that is present with an empty value counts as found and returns "", not the
            // default.
            if (TryReadValue(strSection, strKey, out strValue)) return strValue;
            WriteValue(strSection, strKey, strDefault);
            return strDefault;
        }

        public int ReadValueSaveIfMissing(string strSection, string strKey, int nDefault)
        {
            int nValue;
            // A stored value that doesn't parse, such as "ten", returns the default but stays in
            // the file.
            return int.TryParse(ReadValueSaveIfMissing(strSection, strKey, nDefault.ToString()), out nValue) ? nValue : nDefault;
        }

        public bool ReadValueSaveIfMissing(string strSection, string strKey, bool bDefault)
        {
            bool bValue;
            // bool.ToString writes "True" or "False", and bool.TryParse reads either case back.
            return bool.TryParse(ReadValueSaveIfMissing(strSection, strKey, bDefault.ToString()), out bValue) ? bValue : bDefault;
        }

        public double ReadValueSaveIfMissing(string strSection, string strKey, double dDefault)
        {
            double dValue;
            // The invariant culture on both sides keeps a default of 0.5 written as "0.5", not
            // "0,5", so it parses back under any locale.
            string strValue = ReadValueSaveIfMissing(strSection, strKey, dDefault.ToString(CultureInfo.InvariantCulture));
            return double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ? dValue : dDefault;
        }

        public void WriteValue(string strSection, string strKey, bool bValue)
        {
            WriteValue(strSection, strKey, bValue.ToString());
        }

        public void WriteValue(string strSection, string strKey, int nValue)
        {
            WriteValue(strSection, strKey, nValue.ToString());
        }

        public void WriteValue(string strSection, string strKey, double dValue)
        {
            WriteValue(strSection, strKey, dValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Replaces the key's line in its section, or adds it at the end of the section, adding
        /// the section at the end of the file when it is missing.
        /// </summary>
        public void WriteValue(string strSection, string strKey, string strValue)
        {
            List<string> lstLines = readLines();
            int nSection = findSection(lstLines, strSection);
            if (nSection < 0)
            {
                lstLines.Add("[" + strSection + "]");
                lstLines.Add(strKey + "=" + strValue);
            }
            else
            {
                // Example: for lines "[A]", "x=1", "", "[B]", writing y in A inserts at index 2,
                // right after "x=1", so the blank line stays before "[B]".
                int nKey = findKey(lstLines, nSection, strKey);
                if (nKey >= 0) lstLines[nKey] = strKey + "=" + strValue;
                else lstLines.Insert(endOfSection(lstLines, nSection), strKey + "=" + strValue);
            }
            File.WriteAllLines(m_strPath, lstLines.ToArray());
        }

        private bool TryReadValue(string strSection, string strKey, out string strValue)
        {
            List<string> lstLines = readLines();
            int nKey = findKey(lstLines, findSection(lstLines, strSection), strKey);
            // Only the first '=' splits the line, so "Path = a=b" reads as "a=b", with the spaces
            // trimmed.
            strValue = nKey >= 0 ? lstLines[nKey].Substring(lstLines[nKey].IndexOf('=') + 1).Trim() : null;
            return nKey >= 0;
        }

        private List<string> readLines()
        {
            return File.Exists(m_strPath) ? new List<string>(File.ReadAllLines(m_strPath)) : new List<string>();
        }

        private static int findSection(List<string> lstLines, string strSection)
        {
            // Only the first matching header counts, so keys under a repeated section are never
            // found.
            return lstLines.FindIndex(line => string.Compare(line.Trim(), "[" + strSection + "]", true) == 0);
        }

        /// <summary>
        /// The line after the section's last non-blank line.
        /// </summary>
        private static int endOfSection(List<string> lstLines, int nSection)
        {
            int nEnd = nSection + 1;
            // The section runs until the next line starting with '['. An empty section ends right
            // after its header.
            for (int i = nSection + 1; i < lstLines.Count && !lstLines[i].Trim().StartsWith("["); i++)
            {
                if (lstLines[i].Trim().Length > 0) nEnd = i + 1;
            }
            return nEnd;
        }

        private static int findKey(List<string> lstLines, int nSection, string strKey)
        {
            if (nSection < 0) return -1;
            int nEnd = endOfSection(lstLines, nSection);
            for (int i = nSection + 1; i < nEnd; i++)
            {
                int nEquals = lstLines[i].IndexOf('=');
                // Lines with no '=' or starting with '=' are skipped. The first line whose trimmed
                // key matches wins.
                if (nEquals > 0 && string.Compare(lstLines[i].Substring(0, nEquals).Trim(), strKey, true) == 0) return i;
            }
            return -1;
        }
    }
}
