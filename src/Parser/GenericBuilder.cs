/*
 * Base class for page builders. It keeps a Selenium driver and a url, navigates to the url, waits
 * for the page, and parses the page source into an HtmlAgilityPack tree in PageResult that
 * subclasses query with XPath inside Build. LoadPage must run before PageResult is read. It also
 * saves and loads batch progress through BatchStateManager and rejects empty or javascript:void
 * links.
 */
using CineBot.Batch;
using Common.Containers;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System;
using System.Text.RegularExpressions;
using System.Threading;
using Unity;

namespace CineBot.Parser
{
    public abstract class GenericBuilder
    {
        protected string CurrentHtmlPage;

        /// <summary>
        /// Root node of the last loaded page; it stays null until SetPageResult runs.
        /// </summary>
        protected HtmlNode PageResult;
        protected IWebDriver Driver;

        public string Url;

        public abstract void Build();

        /// <summary>
        /// Static, so every builder instance shares this one logger.
        /// </summary>
        protected static readonly IProviderLogger Logger =
            new TeamcityLogger(LogManager.GetCurrentClassLogger());

        protected BatchStateModel BatchState { get; set; }
        protected IUnityContainer Container { get; set; }
        protected GenericBuilder()
        {
            Container = UnityContainerCommon.GetContainer();
        }

        protected GenericBuilder(IWebDriver driver, string url)
            : this()
        {
            Url = url;
            Driver = driver;
        }
        public void LoadPage()
        {
            // Up to 10 loads, each followed by a one-second pause, repeated while the parsed page
            // is empty. For example, a page that is empty twice and then filled costs three
            // navigations and about three seconds of sleep on top of the waits.
            var attemps = 10;

            do
            {
                LoadPage(Url);
                Thread.Sleep(1000);
                attemps--;
            } while (PageResult != null && string.IsNullOrEmpty(PageResult.InnerHtml) && attemps > 0);
        }

        public void LoadPage(String url)
        {
            Driver.Navigate()
                  .GoToUrl(url);

            WaitAllThingsLoaded();

            SetPageResult();
        }

        /// <summary>
        /// Waits up to 100 seconds for an element with the given class marker, retried through
        /// Utility.TryAction. Every exception is swallowed, so a timeout just continues with
        /// whatever source the driver holds.
        /// </summary>
        public virtual void WaitAllThingsLoaded()
        {
            try
            {
                var wait = new WebDriverWait(Driver, TimeSpan.FromSeconds(100));

                wait.IgnoreExceptionTypes(typeof(NoSuchElementException), typeof(ElementNotVisibleException));

                Utility.TryAction(() =>
                                      wait.Until(d => d.FindElement(By.XPath("//*[contains(@class,'xXx')]"))), 2);
            }
            catch (Exception)
            {
            }
        }

        public void SetPageResult()
        {
            var htmlDoc = new HtmlDocument();

            // Adds a missing </tr> to each row whose content runs into the next <tr, </tbody> or
            // </table>. For example, "<tr><td>a<tr><td>b</table>" becomes
            // "<tr><td>a</tr><tr><td>b</tr></table>". Rows that already close are left unchanged.
            var html = Regex.Replace(Driver.PageSource,
                                      "<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>",
                                      RegexOptions.Singleline | RegexOptions.IgnoreCase);

            htmlDoc.LoadHtml(html);

            if (htmlDoc.DocumentNode == null)
                return;

            htmlDoc.DocumentNode.SelectSingleNode("//body");
            PageResult = htmlDoc.DocumentNode;
        }

        /// <summary>
        /// BatchState must have been set by SetBatchStateToModel first; otherwise this throws.
        /// </summary>
        protected virtual void SaveBatchStateToFile(int limitIndexPage)
        {
            BatchState.LimitPageIndex = limitIndexPage;

            var batchStateManager = new BatchStateManager(BatchState);
            batchStateManager.Save();
        }

        protected void SetBatchStateToModel(string allocinepagespath, int limitIndexPage)
        {
            var batchStateManager = new BatchStateManager();

            BatchState = batchStateManager.GetModel(allocinepagespath, limitIndexPage);
        }

        /// <summary>
        /// Rejects null or empty values and javascript:void links; any other string, including a
        /// relative path, passes.
        /// </summary>
        protected bool IsValidatedUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            if (url.Contains("javascript:void"))
                return false;

            return true;
        }
    }
}
