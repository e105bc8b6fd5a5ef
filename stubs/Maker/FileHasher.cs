// Stand-in for the maker's file-hash library (namespace FileHasher): checks the files of a folder
// against a .hash file. Hash file format: one file per line, its path relative to the folder, a tab,
// then its SHA-256 as hex (case ignored); blank lines are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace FileHasher
{
    public class HashValidateResult
    {
        public bool IsValid { get; set; }
        public List<string> InvalidHash { get; set; } = new List<string>();
        public List<string> ErrorList { get; set; } = new List<string>();
        public List<string> MissingFile { get; set; } = new List<string>();
    }

    public class HashValidator
    {
        // InvalidHash and MissingFile list relative paths as written in the hash file.
        public HashValidateResult ValidateByHashFile(string hashFile, string folder)
        {
            HashValidateResult result = new HashValidateResult();
            try
            {
                string[] lines = File.ReadAllLines(hashFile);
                using (SHA256 sha = SHA256.Create())
                {
                    for (int i = 0; i < lines.Length; i++)
                    {
                        if (lines[i].Trim() == "") continue;
                        int tab = lines[i].LastIndexOf('\t');
                        if (tab <= 0)
                        {
                            result.ErrorList.Add(hashFile + " line " + (i + 1) + ": no tab between path and hash");
                            continue;
                        }
                        string relative = lines[i].Substring(0, tab);
                        string path = Path.Combine(folder, relative);
                        try
                        {
                            if (!File.Exists(path))
                            {
                                result.MissingFile.Add(relative);
                                continue;
                            }
                            using (FileStream stream = File.OpenRead(path))
                            {
                                if (!String.Equals(BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", ""), lines[i].Substring(tab + 1).Trim(), StringComparison.OrdinalIgnoreCase))
                                    result.InvalidHash.Add(relative);
                            }
                        }
                        catch (Exception ex)
                        {
                            result.ErrorList.Add(relative + ": " + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorList.Add(hashFile + ": " + ex.Message);
            }
            result.IsValid = result.InvalidHash.Count == 0 && result.ErrorList.Count == 0 && result.MissingFile.Count == 0;
            return result;
        }
    }
}
