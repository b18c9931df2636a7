/*
 * Base class for the page builders: it holds the target Url, a shared Selenium driver, a service
 * client and the parsed HTML of the last loaded page. The builders shown call LoadPage from Build;
 * it navigates the driver, waits, and parses the page source into PageResult with HtmlAgilityPack.
 * XPath queries then run on that snapshot, not on the live browser. Batch-state helpers and a URL
 * check are shared with subclasses.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CineBot.BotService;
using CineBot.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Support.Events;
using OpenQA.Selenium.Support.UI;
using Common.SharedObject;
using CineBot.Batch;

namespace CineBot.ParserLib
{
    public abstract class GenericBuilder
    {
        protected string CurrentHtmlPage;

        public string Url;

        /// <summary>
        /// Created in the parameterless constructor, which the other constructor chains to, so
        /// every builder instance gets its own client.
        /// </summary>
        protected BotServiceClient Proxy;

        /// <summary>
        /// Document root of the last parsed page, null until SetPageResult runs; an XPath starting
        /// with '//' searches the whole document from here.
        /// </summary>
        protected HtmlNode PageResult;

        protected IWebDriver Driver;

        public abstract void Build();

        protected BatchStateModel BatchState { get; set; }

        protected GenericBuilder()
        {
            Proxy = new BotServiceClient();
        }

        protected GenericBuilder(IWebDriver driver, string url)
            : this()
        {
            this.Url = url;
            this.Driver = driver;
        }

        public void LoadPage() {
            // Loads at least once and sleeps one second after each load. It repeats while the
            // parsed document exists but its InnerHtml is empty, up to ten times. A page that
            // renders at once costs one load plus one second; one that stays empty costs ten loads
            // and ten seconds.
            int retry = 10; 
            do { 
                this.LoadPage(this.Url); 
                Thread.Sleep(1000); retry--;
            } while(PageResult!=null && String.IsNullOrEmpty(PageResult.InnerHtml) && retry > 0);
        }


        public void LoadPage(string url)
        {
            // Setting Driver.Url navigates the browser; the page source is only parsed after the
            // wait below.
            this.Driver.Url = url;
            this.WaitAllThingsLoaded();
            this.SetPageResult();
        }

        public virtual void WaitAllThingsLoaded()
        {
            // Each attempt waits up to 50 seconds for an element found by the class name below. On
            // timeout, Until throws WebDriverTimeoutException out of the lambda handed to
            // Utility.TryAction. The method is virtual so a subclass can wait for something else.
            var wait = new WebDriverWait(this.Driver, TimeSpan.FromSeconds(50));

            Utility.TryAction(
                () =>
                    {
                        var element =
                            wait.Until((d) =>
                                {
                                    return d.FindElement(By.ClassName("xXx "));
                                });
                    }, 10);
        }

        public void SetPageResult()
        {
            var doc = new HtmlDocument();
            
            HtmlNode resultNode = null;
            // Adds a missing </tr> before the next row, </tbody> or </table>, so the HTML parser
            // keeps rows as siblings. For example, '<tr><td>a<tr><td>b</table>' becomes
            // '<tr><td>a</tr><tr><td>b</tr></table>'. Rows that already close with '</tr>' are
            // left alone, because the lookahead stops at '</tr>' and then finds no allowed end.
            var html = Regex.Replace(Driver.PageSource,
                @"<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)", "$&</tr>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

            doc.LoadHtml(html);
            if (doc.DocumentNode != null)
            {
                var bodyNode = doc.DocumentNode.SelectSingleNode("//body");
                if (bodyNode != null)
                {
                    resultNode = bodyNode.ParentNode;
                }

                this.PageResult = doc.DocumentNode;
            }
        }

        /// <summary>
        /// BatchState must already be set by SetBatchStateToModel; otherwise this line throws
        /// NullReferenceException.
        /// </summary>
        protected virtual void SaveBatchStateToFile(int limitIndexPage)
        {
            BatchState.LimitPageIndex = limitIndexPage;
            var batchManager = new BatchStateManager(BatchState);
            batchManager.Save();
        }

        protected void SetBatchStateToModel(string allocinepagespath, int limitIndexPage)
        {
            var batchManager = new BatchStateManager();
            BatchState = batchManager.GetModel(allocinepagespath, limitIndexPage);
        }


        /// <summary>
        /// Rejects only null, empty and javascript:void pseudo-links; everything else, including
        /// relative or malformed URLs, passes.
        /// </summary>
        protected bool IsValidatedUrl(string url)
        {
            if(String.IsNullOrEmpty(url))
                return false;

            if(url.Contains("javascript:void"))
                return false;

            return true;
        }

        /// <summary>
        /// Manual test that runs the part builder on one fixed film page, using its own Firefox
        /// driver with a 180-second command timeout that is disposed by using. Unlike
        /// AllocineCinemaBuilderPage.Build, it does not persist the Cinema.
        /// </summary>
        public static void TestAddAwardToMovie()
        {
            using (IWebDriver driver = new FirefoxDriver(new FirefoxBinary(), new FirefoxProfile(), TimeSpan.FromSeconds(180)))
            {
                BotServiceClient proxy = new BotServiceClient();
                string url = "http://www.allocine.fr/film/fichefilm_gen_cfilm=5818.html";

                Console.Write(string.Format(" cinema with url: {0}", url));
                Cinema cinema = proxy.GetCinemaByUrl(url);
                if (cinema == null)
                {
                    cinema = new Cinema { Link = url };
                }

                AllocineCinemaPartConstructorBuilder partBuilder = new AllocineCinemaPartConstructorBuilder(
                    driver, url, cinema);
                Console.Write(" launch constructor builds");
                partBuilder.Build();
            }
        }
    }
}
