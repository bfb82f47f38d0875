/*
 * Edits a text file by anchoring on a marker string: WriteBelow inserts a line of text near the
 * first match and Replace swaps every match. Both methods read the whole file into memory and
 * rewrite it in full, and they do nothing but log an error when the marker is absent. The path is
 * kept from construction, and Dispose releases nothing.
 */
using System;
using System.IO;
using UnityEngine;

namespace UnityEditor.XCodeEditor
{
    public class XClass : IDisposable
    {
        string filePath;
        /// <summary>
        /// A missing file is only logged here, so the failure shows up later when a method opens
        /// the path.
        /// </summary>
        public XClass(string fPath)
        {
            filePath = fPath;
            if (!File.Exists(filePath))
            {
                Debug.LogError(filePath + "路径下文件不存在");
            }
        }
    
        public void WriteBelow(string below, string text)
        {
            StreamReader streamReader = new StreamReader(filePath);
            string fileText = streamReader.ReadToEnd();
            streamReader.Close();
            int beginIndex = fileText.IndexOf(below);
            if (beginIndex == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
            }
            else
            {
                // The backward search starts at the character just after the first match. For
                // "a\nMARK\nb" and marker MARK, beginIndex is 2 and the search starts at 6, the
                // newline, so the text lands between MARK and b. With no newline found, the text
                // is put at the start of the file.
                int endIndex = fileText.LastIndexOf("\n", beginIndex + below.Length);
                if (endIndex == -1)
                    fileText = text + "\n" + fileText;
                else
                    fileText = fileText.Substring(0, endIndex) + "\n" + text + "\n" + fileText.Substring(endIndex);
    
                StreamWriter streamWriter = new StreamWriter(filePath);
                streamWriter.Write(fileText);
                streamWriter.Close();
            }
        }
    
        public void Replace(string below, string newText)
        {
            StreamReader streamReader = new StreamReader(filePath);
            string fileText = streamReader.ReadToEnd();
            streamReader.Close();
            int beginIndex = fileText.IndexOf(below);
            if (beginIndex == -1)
            {
                Debug.LogError(filePath + "中没有找到标致" + below);
            }
            else
            {
                // The check above looks only for a first match, but every occurrence is replaced.
                fileText = fileText.Replace(below, newText);
                StreamWriter streamWriter = new StreamWriter(filePath);
                streamWriter.Write(fileText);
                streamWriter.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}
