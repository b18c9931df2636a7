/*
 * Builds Chrome options from app settings; when the binary setting is missing or empty, Chrome's
 * default location is kept.
 */
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using OpenQA.Selenium.Chrome;

namespace Common.PageParsers
{
    /// <summary>
    /// Chrome's options from the settings "chrome-binary-location" and "chrome-arguments".
    /// </summary>
    public static class ChromeOptionsProvider
    {
        public static ChromeOptions GetChromeOptions()
        {
            var options = new ChromeOptions();
            var binary = ConfigurationManager.AppSettings["chrome-binary-location"];
            if (!string.IsNullOrEmpty(binary))
                options.BinaryLocation = binary;

            var arguments = ConfigurationManager.AppSettings["chrome-arguments"] ?? string.Empty;
            // The setting is split before each "--" that follows whitespace, so an argument may
            // hold spaces: "--a=1 2 --b" gives "--a=1 2" and "--b". An empty or missing setting
            // adds no arguments.
            options.AddArguments(Regex.Split(arguments.Trim(), @"\s+(?=--)").Where(a => a.Length > 0));
            return options;
        }
    }
}
