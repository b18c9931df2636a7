/*
 * Reads the spectator rating breakdown of a film page into the Cinema's SpectatorCritics, and
 * offers a save step for commentators and the cinema. The constructor puts a fresh
 * SpectatorCritics on the cinema, so notes from earlier runs are not carried over. Build adds one
 * CriticNote for each star level it finds. AllocinePagesBuilder is never assigned in this class;
 * AllocineDeepCriticsBuilder sets it, and IsReadyToSave checks it before Save relies on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CineBot.Persisters;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using OpenQA.Selenium;

namespace CineBot.Parser
{
    public class AllocineCriticsBuilder : GenericBuilder
    {
        #region Fields

        protected Cinema Cinema;
        protected AllocineSpectatorCriticsPagesBuilder AllocinePagesBuilder;

        #endregion

        #region Contructors

        public AllocineCriticsBuilder(IWebDriver driver, String url, Cinema cinema)
            : base(driver, url)
        {
            Cinema = cinema;
            // This replaces any earlier spectator critics on the shared cinema as soon as the
            // builder is constructed, before Build runs.
            Cinema.SpectatorCritics = new SpectatorCritics();
        }
        #endregion

        #region Propery

        /// <summary>
        /// Reads through to AllocinePagesBuilder, so this throws while that field is still null.
        /// </summary>
        public HashSet<Commentator> Commentators
        {
            get { return AllocinePagesBuilder.Commentators; }
        }
        #endregion

        #region Methods

        public override void Build()
        {
            LoadPage();

            var notesNode = PageResult.SelectSingleNode("//div[@class='reviews-users-by-note']");
            if (notesNode == null)
                return;

            // Checks levels 1 to 5. The format appends a literal 0 to the level, so level 3 looks
            // for the class "stareval-stars n30".
            for (var note = 1; note < 6; note++)
            {
                var starsNode = notesNode.SelectSingleNode(string.Format(".//span[@class='item-unit']//span[@class='stareval-stars n{0}0']", note));
                if (starsNode != null)
                {
                    // The percent and count spans are searched three parents above the stars span.
                    // A null result from a parse failure adds nothing.
                    var criticNote = GetCriticsNote(starsNode.ParentNode.ParentNode.ParentNode, note);
                    if (criticNote != null)
                        Cinema.SpectatorCritics.Notes.Add(criticNote);
                }
            }
        }

        private CriticNote GetCriticsNote(HtmlNode node, Int32 note)
        {
            try
            {
                var criticNote = new CriticNote();
                criticNote.Note = note;

                var percentNode = node.SelectSingleNode(".//span[@class='item-unit']//strong[@class='percent']");
                if (percentNode != null)
                    criticNote.VotersCountPourcent = Double.Parse(percentNode.InnerText.InnerTextCleaner().Replace("%", string.Empty));

                var countNode = node.SelectSingleNode(".//span[@class='item-unit']//span[@class='nb']");
                if (countNode != null)
                    criticNote.VotersCount = Int32.Parse(Utility.RemoveBlankSpace(countNode.InnerText.InnerTextCleaner().Replace(" critiques", string.Empty).Replace(" critique", string.Empty)));

                return criticNote;
            }
            catch (Exception e)
            {
                Logger.Error(String.Format("\n****error**** {0}", e));
                // Any parse failure drops the whole level rather than keeping a half-filled note.
                return null;
            }
        }

        internal bool IsReadyToSave()
        {
            // Returns true only when the pages builder exists and at least one commentator has a
            // critic.
            return AllocinePagesBuilder != null && AllocinePagesBuilder.Commentators.Any(a => a.Critics.Any());
        }

        internal void Save()
        {
            // Only commentators with at least one critic are stored. The cinema is then added or
            // updated through CinemaPersisters.
            MongoContext.Instance.CommentatorCollectionFactory.Add(AllocinePagesBuilder.Commentators.Where(a => a.Critics.Any()).ToList());
            CinemaPersisters cinemaPersister = new CinemaPersisters(Cinema);
            cinemaPersister.Persist();
        }
        #endregion
    }
}
