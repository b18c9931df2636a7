/*
 * Builds one season of a series from its season page, filling a Season object that is found in, or
 * added to, Series.Seasons. Build runs fixed steps in order: it loads the page, reads the name and
 * photo from PageResult, and hands the casting link to a separate casting page builder. It then
 * reads the episode cards and finally follows the videos link. PageResult is shared between steps,
 * and BuildVideos replaces it with the videos page, so it has to come after the steps that read
 * the season page. Each step logs and returns early on a missing pattern, and an exception
 * escaping a step stops the ones after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Container;
using CineBot.Parser.Builders;
using Common.Containers;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using MoreLinq;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using Unity;

namespace CineBot.Parser.Builders.AllocineSeriesBuilders.Seasons
{
    public class AllocineSeriesBuilderSeasonPage : AllocineSeriesPartBuilder
    {
        /// <summary>
        /// Prefix joined to every relative href read from the page, forming the episode, casting
        /// and videos URLs.
        /// </summary>
        private const string AllocineBaseUrl = "http://www.allocine.fr/";

        /// <summary>
        /// _season stays null until Build runs, so SetPostion and GetCurrentSeason need Build to
        /// have been called first.
        /// </summary>
        private Season _season;
        private readonly IEpisodeBuilder _episodeBuilder;
        private readonly IEpisodeFactory _episodeFactory;
        private readonly IEpisodeWithoutLinkBuilder _episodeWithoutLinkBuilder;
        private readonly IEpisodeDetailsBuilder _episodeCastingBuilder;
        private readonly IVideoFilmBuilder _videoFilmBuilder;
        private readonly IPageResultProvider _pageResultProvider;
        private readonly ISeasonFactory _seasonFactory;
        private readonly IEpisodePhotosParser _episodePhotosParser;
        private readonly IPageLoader _pageLoader;


        /// <summary>
        /// Common services come from the shared container and parser services from the web parser
        /// container. Those built with a logger receive the base class Logger through the override.
        /// </summary>
        public AllocineSeriesBuilderSeasonPage(IWebDriver driver, string url, Series series) : base(driver, url, series)
        {
            var containerCommon = UnityContainerCommon.GetContainer();
            var container = UnityContainerWebParser.GetContainer();
            var options = new ParameterOverride("logger", Logger);
            _pageResultProvider = containerCommon.Resolve<IPageResultProvider>();
            _seasonFactory = containerCommon.Resolve<ISeasonFactory>();
            _episodeBuilder = container.Resolve<IEpisodeBuilder>(options);
            _episodeCastingBuilder = container.Resolve<IEpisodeDetailsBuilder>(options);
            _videoFilmBuilder = container.Resolve<IVideoFilmBuilder>(options);
            _episodePhotosParser =container.Resolve<IEpisodePhotosParser>(IEpisodePhotosParserType.Allocine.ToString(),options);
            _pageLoader = container.Resolve<IPageLoader>();
            _episodeFactory = containerCommon.Resolve<IEpisodeFactory>();
            _episodeWithoutLinkBuilder = container.Resolve<IEpisodeWithoutLinkBuilder>(options);
        }

        public override void Build()
        {
            try
            {
                // SingleOrDefault throws if two seasons share this link; the outer catch then logs
                // the error and nothing is built. A new season is added to the series before any
                // parsing, so it stays there even when later steps fail.
                _season = Series.Seasons.SingleOrDefault(a => a.Link == Url);
                if (_season == null)
                {
                    _season = _seasonFactory.Create(Url);
                    Series.Seasons.Add(_season);
                }

                LoadPage();
                BuildName();
                BuildPhoto();
                BuildCasting();
                BuildEpisodes();
                BuildVideos();
                BuildCritics();
            }
            catch (Exception e)
            {
                Logger.Error($" ******** error {e}");
            }
        }

        private void BuildName()
        {
            var nameNode =PageResult.SelectSingleNode("//section[contains(@class,'season-title')]//div[contains(@class,'titlebar-title')]");
            if (nameNode == null)
            {
                return;
            }
            // Example: "Season 3" splits into ["Season", "3"] and sets Position to 3. A one-word
            // name, or a second word that is not numeric, leaves Position unchanged.
            _season.Name = nameNode.InnerText.Replace("\r\n", string.Empty);
            var names = _season.Name.Split(' ');
            if (names.Length > 1 && names[1].IsNumeric())
            {
                _season.Position =names[1].ToNumber<int>().Value;
            }
        }

        private void BuildPhoto()
        {
            // The src attribute is tried first and data-src second. Each is accepted only when it
            // is non-empty and recognised as an image URL.
            var image =PageResult.SelectSingleNode("//main//*[contains(@class,'header-season')]//figure//img[contains(@class,'thumbnail-img')]")?.Attributes["src"]?.Value;
            if (image.IsNullOrEmpty() || !image.IsImageUrl())
            {
                image =PageResult.SelectSingleNode("//main//*[contains(@class,'header-season')]//figure//img[contains(@class,'thumbnail-img')]")?.Attributes["data-src"]?.Value;
                if (image.IsNullOrEmpty() || !image.IsImageUrl())
                {
                    Logger.Error("Impossible to match page with pattern //main//*[contains(@class,'header-season')]//figure//img[contains(@class,'thumbnail-img')]");
                    return;
                }
            }

            // Assigned only when one attempt gives an image, so a stored photo is kept otherwise.
            _season.Photo = image;
        }

        private static void BuildNote()
        {
        }

        private static void BuildNotant()
        {
        }

        private void BuildEpisodes()
        {
            // LoadPage runs again here, after BuildCasting has used the driver, before the cards
            // are read from PageResult.
            LoadPage();
            var items =PageResult.SelectNodes("//section[contains(@class,'section')]//div[contains(@class,'card-episode')]");
            if (items == null)
            {
                Logger.Info($"Pattern //section[contains(@class,'section')]//div[contains(@class,'card-episode')] does longer match with this page {Url}");
                return;
            }
            // Existing episodes are kept, so a rerun merges into them instead of starting from an
            // empty list.
            if (_season.Episodes == null)
            {
                _season.Episodes = new List<Episode>();
            }

            // The index in the anonymous pair is never read. A return inside the lambda only moves
            // on to the next card, and each card has its own try, so one failing card does not
            // stop the rest.
            items.Select((o, i) => new { node = o, index = i }).ForEach(episodePack =>
            {
                try
                {
                    var href = episodePack.node.SelectSingleNode(".//div[contains(@class,'meta')]//div[contains(@class,'meta-title')]//*")?.Attributes["href"];
                    // A card without a link is built from the card alone. It is added only when no
                    // episode in the season has its Position yet.
                    if (href == null)
                    {
                        var episode = _episodeWithoutLinkBuilder.Build(episodePack.node);
                        if (_season.Episodes.All(a => a.Position != episode.Position))
                        {
                            _season.Episodes.Add(episode);
                        }
                        return;
                    }

                    var url = AllocineBaseUrl + href.Value;
                    // An episode already in the season with this URL is reused; otherwise the
                    // factory creates one for that URL.
                    var newepisode = _season.Episodes.FirstOrDefault(a => a.Link == url) ?? _episodeFactory.CreatEpisode(url);
                    // An episode counts as done and is skipped when it has a real synopsis
                    // (non-empty and not "[vide]") and more than three photos. For example, four
                    // photos and a synopsis skip it, while three photos send it through the
                    // builder again.
                    if (!newepisode.Synopsis.IsNullOrEmpty() && !newepisode.Synopsis.Equals("[vide]"))
                    {
                        if (newepisode.Photos?.Count > 3)
                        {
                            Logger.Info($"Episode {newepisode.Link} aready parsed");
                            return;
                        }
                    }
                    
                    _episodeBuilder.Build(Driver, newepisode, url);
                    // Deduplication here is by Position, not by link, so an episode whose Position
                    // is already taken is built but not added.
                    if (_season.Episodes.All(a => a.Position != newepisode.Position))
                    {
                        _season.Episodes.Add(newepisode);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToString());
                }
            });
            // Episodes still at Position 0 are removed before the second pass over the list.
            _season.Episodes = _season.Episodes.Where(a => a.Position != 0).ToList();
            foreach (var episode in _season.Episodes)
            {
                try
                {
                    // Each episode gets its own copy of the series categories, replacing any list
                    // it had.
                    episode.Categories = Series.Categories.ToList();
                    if (episode.Actors == null)
                    {
                        episode.Actors = new List<Actor>();
                    }
                    // The completor is resolved once per episode. It is given the season actors
                    // and the episode actor list, which was made non-null just above.
                    var completor = Container.Resolve<IMissingDataListCompletor>();
                    completor.Complete(_season.Actors, episode.Actors);
                    // This is the same done check as above but without the "[vide]" exclusion. An
                    // episode whose synopsis is "[vide]" and that has more than three photos is
                    // therefore skipped here.
                    if (!episode.Synopsis.IsNullOrEmpty())
                    {
                        if (episode.Photos?.Count > 3)
                        {
                            Logger.Info($"Episode {episode.Link} aready parsed");
                            continue;
                        }

                    }

                    // Photos are parsed only for episodes with a link, so episodes built without
                    // one keep whatever photos they already have.
                    if (!episode.Link.IsNullOrEmpty())
                    {
                        Logger.Info("Build Photos...");
                        _episodePhotosParser.Build(Driver, episode.Link, _pageLoader, episode);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToString());
                }
            }
        }

        private void BuildVideos()
        {
            // The videos link is read from the season page navigation, so it has to be taken
            // before PageResult is replaced just below.
            var url = GetCurrentUrl("Vidéos");

            Driver.Url = url;
            // From here on, PageResult holds the videos page, not the season page.
            PageResult = _pageResultProvider.GetPage(Driver.PageSource);

            // The heading link text carries the season Position. For example, Position 2 looks for
            // 'Vidéos de la saison 2', and the singular 'Vidéo de la saison 2' is tried next.
            // Three ParentNode steps climb from that link to the block that holds this season's
            // trailer sections.
            var xpath = "//main"
                        + "//div[contains(@class,'section-videos')]"
                        + "//div[contains(@class,'season-title')]"
                        + "//h2"
                        + "//a[normalize-space(text())='Vidéos de la saison " + _season.Position + "']";
            var node = PageResult.SelectSingleNode(xpath)?.ParentNode?.ParentNode?.ParentNode;

            if (node == null)
            {
                xpath = "//main"
                        + "//div[contains(@class,'section-videos')]"
                        + "//div[contains(@class,'season-title')]"
                        + "//h2"
                        + "//a[normalize-space(text())='Vidéo de la saison " + _season.Position + "']";
                node = PageResult.SelectSingleNode(xpath)?.ParentNode?.ParentNode?.ParentNode;
                if (node == null)
                {
                    Logger.Error($"Pattern {xpath} cannot match this page.");
                    return;
                }

            }

            var sections = node.SelectNodes(".//*[contains(@class,'section-trailer')]");
            if (sections == null)
            {
                Logger.Error($"Pattern {xpath} cannot match this page.");
                return;
            }

            foreach (var htmlNode in sections)
            {
                var name = htmlNode.SelectSingleNode(".//div[contains(@class,'titlebar')]//span[contains(@class,'titlebar-title')]")?.InnerText?.InnerTextCleaner().Trim();
                if (name.IsNullOrEmpty())
                {
                    Logger.Error(
                        "Pattern .//div[contains(@class,'titlebar')]//span[contains(@class,'titlebar-title')] cannot match this page.");
                    continue;
                }

                // The &amp; entity is turned back into & before mapping, so an escaped title can
                // still match its case in GetVideoType.
                var type = GetVideoType(name.Replace("&amp;", "&"));
                var videoNodes = htmlNode.SelectNodes(".//div[contains(@class,'card-video')]");
                if (videoNodes == null)
                {
                    Logger.Error("Pattern .//div[contains(@class,'card-video')] cannot match this page.");
                    continue;
                }

                foreach (var videoNode in videoNodes)
                {
                    var video = _videoFilmBuilder.Build(videoNode, type);
                    // Incomplete videos are dropped. A video whose Link is already stored updates
                    // that entry's id, title, image and type in place instead of adding a second
                    // entry.
                    if (video.IsComplete())
                    {
                        if (_season.Videos == null)
                        {
                            _season.Videos = new List<Video>();
                        }

                        if (_season.Videos.All(a => a.Link != video.Link))
                            _season.Videos.Add(video);
                        else
                        {
                            var currentVideo = _season.Videos.FirstOrDefault(a => a.Link == video.Link);
                            if (currentVideo != null)
                            {
                                currentVideo.Id = video.Id;
                                currentVideo.Link = video.Link;
                                currentVideo.Title = video.Title;
                                currentVideo.Image = video.Image;
                                currentVideo.Type = video.Type;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Singular and plural section titles map to the same type. Any other title gives
        /// VideoType.None.
        /// </summary>
        private static VideoType GetVideoType(string name)
        {
            switch (name)
            {
                case "Bandes-annonces & Teasers":
                case "Bande-annonce & Teasers":
                    return VideoType.Trailer;
                case "Vidéos bonus":
                case "Vidéo bonus":
                    return VideoType.Sequence;
                default:
                    return VideoType.None;
            }
        }

        private static void BuildPhotos()
        {
        }

        private void BuildCasting()
        {
            var url = GetCurrentUrl("Casting");
            if (url.IsNullOrEmpty())
            {
                return;
            }

            // The casting page builder is given the same Series and Season objects this builder
            // works on.
            new AllocineSeriesBuilderSeasonCastingPage(Driver, url, Series, _season).Build();
        }

        private static void BuildCritics()
        {
        }

        private string GetCurrentUrl(string name)
        {
            // contains(text(), name) is a substring match on the navigation label. The href is
            // taken from the parent of the matched element, and null comes back when there is no
            // such link, which BuildCasting uses to skip.
            var hrefAttribute =PageResult.SelectSingleNode($@"//main//nav[contains(@class,'third-nav')]//a//*[contains(text(),'{name}')]")?.ParentNode?.Attributes["href"];
            if (hrefAttribute == null)
            {
                return null;
            }
            return AllocineBaseUrl + hrefAttribute.Value;
        }

        public void SetPostion(int position)
        {
            _season.Position = position;
        }

        public Season GetCurrentSeason()
        {
            return _season;
        }
    }
}
