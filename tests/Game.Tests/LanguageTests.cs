using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class LanguageTests
{
    /// Every text id named in a TLanguage.GetContent call of src has its row in chinese.xml, and a
    /// call that passes args gets a text with no {n} beyond them, so String.Format never throws.
    [Fact]
    public void EveryTextTheCodeNamesHasItsRow()
    {
        string src = Path.Combine(LoginJobTests.SampleDir(), "src");
        var rows = XDocument.Load(Path.Combine(src, "Resources/AssetBundle/Data/xml/chinese.xml")).Root.Elements("row")
            .ToDictionary(r => (int)r.Element("id"), r => (string)r.Element("content"));
        foreach (string file in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories))
        {
            string code = File.ReadAllText(file);
            foreach (Match call in Regex.Matches(code, @"TLanguage\.GetContent\s*\(\s*(\d+)"))
            {
                int id = int.Parse(call.Groups[1].Value);
                Assert.True(rows.ContainsKey(id), Path.GetFileName(file) + ": no row for text " + id);
                int args = Args(code, call.Index + call.Length);
                // A call without args shows the text as it is.
                foreach (Match n in Regex.Matches(rows[id], @"\{(\d+)"))
                    Assert.True(args == 0 || int.Parse(n.Groups[1].Value) < args, Path.GetFileName(file) + ": text " + id + " wants more than " + args + " args");
            }
        }
    }

    /// The count of args after the id of the call whose id ends at i.
    static int Args(string code, int i)
    {
        int depth = 1, commas = 0;
        for (; depth > 0; i++)
        {
            char c = code[i];
            if (c == '"' || c == '\'')
                for (i++; code[i] != c; i++)
                    if (code[i] == '\\') i++;
            if ("([{".IndexOf(c) >= 0) depth++;
            if (")]}".IndexOf(c) >= 0) depth--;
            if (c == ',' && depth == 1) commas++;
        }
        return commas;
    }
}
