using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OpenQA.Selenium;

namespace Evrifen.Service.Utilities
{
    /// <summary>
    /// Text, page and task helpers shared by the builders.
    /// </summary>
    public static class Utility
    {
        public const string UrlPattern = @"^(https?:)?//[^\s]+$|^/[^\s]*$";

        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNumeric(this string value)
        {
            return !string.IsNullOrEmpty(value) && value.Trim().All(char.IsDigit);
        }

        /// <summary>
        /// Decodes the HTML entities and folds the white space of a node's text into single spaces.
        /// </summary>
        public static string InnerTextCleaner(this string value)
        {
            if (value == null)
                return null;

            return Regex.Replace(HtmlDecode(value), @"\s+", " ").Trim();
        }

        public static string RemoveBlankSpace(string value)
        {
            return value == null ? null : Regex.Replace(value, @"\s+", string.Empty);
        }

        public static string HtmlDecode(string value)
        {
            return WebUtility.HtmlDecode(value);
        }

        /// <summary>
        /// The first number found in the text, or null when it holds none.
        /// </summary>
        public static T? ToNumber<T>(this string value) where T : struct
        {
            var match = value == null ? Match.Empty : Regex.Match(value, @"-?\d+");
            if (!match.Success)
                return null;

            return (T)Convert.ChangeType(match.Value, typeof(T));
        }

        public static string ListToSentence(this IEnumerable<string> values)
        {
            return string.Join(", ", values);
        }

        public static bool IsImageUrl(this string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            var path = url.Split('?', '#')[0].ToLowerInvariant();
            return ImageExtensions.Any(path.EndsWith);
        }

        /// <summary>
        /// Downloads the image and reads its height and width.
        /// </summary>
        public static Tuple<int, int> GetHeigthWidthImage(this string url)
        {
            using (var client = new WebClient())
            using (var stream = client.OpenRead(url))
            using (var bitmap = new Bitmap(stream))
                return Tuple.Create(bitmap.Height, bitmap.Width);
        }

        /// <summary>
        /// Runs the action up to the given number of times, until it ends without an exception; the
        /// last exception is thrown again.
        /// </summary>
        public static void TryAction(Action action, int attempts)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    action();
                    return;
                }
                catch (Exception)
                {
                    if (attempt >= attempts)
                        throw;
                }
            }
        }

        public static void IgnoreException(Action action)
        {
            try
            {
                action();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the action on every item, at most the given number at a time, and returns when all
        /// are done.
        /// </summary>
        public static void LaunchMultiTask<T>(this IEnumerable<T> items, int count, Action<T> action)
        {
            Parallel.ForEach(items, new ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, count) }, action);
        }

        public static IWebElement FindElementIfExists(this IWebDriver driver, By by)
        {
            return driver.FindElements(by).FirstOrDefault();
        }

        public static T DeepClone<T>(T item)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(item));
        }

        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attribute = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return attribute?.Description ?? value.ToString();
        }

        public static string ToJson(this object item)
        {
            return JsonConvert.SerializeObject(item);
        }

        public static T FromJson<T>(this T item, string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
