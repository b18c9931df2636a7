using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Common.SharedObject.Critics;

namespace Common.FilesMapper
{
    /// <summary>
    /// Maps a text to an opinion through the lists of expressions in Files/Opinions, one expression
    /// a line, written "key//phrase" or "key"; the key is a pattern matched, as the commentator
    /// factories match it, against the lower-cased text with its blanks removed.
    /// </summary>
    public class FilesOpinionMapper
    {
        public static FilesOpinionMapper Instance { get; } = new FilesOpinionMapper();

        public List<string> ExcellentOpinionExpressions { get; }
        public List<string> JustGoodOpinionExpressions { get; }
        public List<string> BadOpinionExpressions { get; }

        private FilesOpinionMapper()
        {
            ExcellentOpinionExpressions = Read("excellent.txt");
            JustGoodOpinionExpressions = Read("justgood.txt");
            BadOpinionExpressions = Read("bad.txt");
        }

        /// <summary>
        /// The opinion of the first list, excellent, just good then bad, whose key stands in the
        /// text.
        /// </summary>
        public MovieOpinionEnum GetOpinion(string text)
        {
            if (string.IsNullOrEmpty(text))
                return MovieOpinionEnum.None;

            if (Matches(ExcellentOpinionExpressions, text))
                return MovieOpinionEnum.Excellent;
            if (Matches(JustGoodOpinionExpressions, text))
                return MovieOpinionEnum.JustGood;
            return Matches(BadOpinionExpressions, text) ? MovieOpinionEnum.Bad : MovieOpinionEnum.None;
        }

        private static bool Matches(List<string> expressions, string text)
        {
            return expressions.Any(a => Regex.IsMatch(Regex.Replace(text, @"\s+", string.Empty).ToLower(), a.Split(new[] { "//" }, StringSplitOptions.None)[0].Trim().ToLower()));
        }

        private static List<string> Read(string name)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Files", "Opinions", name);
            return File.Exists(path) ? File.ReadAllLines(path).Where(a => a.Trim().Length > 0).ToList() : new List<string>();
        }
    }
}
