/*
 * Base for builders that turn one review node into a Commentator and an EntityCritics for one
 * movie link. A subclass's Build sets Commentator and Critics and fills the critic's Comment and
 * Opinion, then calls SetUpCritics. SetUpCritics picks expression lists by opinion, adds matching
 * phrases to Critics.Sentences, attaches the critic to the commentator, and logs errors instead of
 * throwing them.
 */
using System;
using System.Linq;
using Common.FilesMapper;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using CineBot.Parser.Builders.EntityFactories;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders.EntityFactories.Commentators
{
    public abstract class CommentatorFactory : EntityBuilder
    {
        /// <summary>
        /// Le lien du film
        /// </summary>
        protected string MovieLink;

        /// <summary>
        /// Instance de la classe critique
        /// </summary>
        protected EntityCritics Critics;

        public Commentator Commentator { get; protected set; }

        #region CTOR

        protected CommentatorFactory(HtmlNode node, string movieLink)
            : base(node)
        {
            MovieLink = movieLink;
        }

        #endregion CTOR

        /// <summary>
        /// On met à jour les rubriques d'appreciations
        /// </summary>
        protected void SetUpCritics()
        {
            try
            {
                // Excellent and JustGood both scan the excellent and just-good lists, Bad scans
                // the bad list, and None scans nothing; every branch then ends in the attach step.
                switch (Critics.Opinion)
                {
                    case MovieOpinionEnum.Excellent:
                    case MovieOpinionEnum.JustGood:
                        SetUpCritic(FilesOpinionMapper.Instance.ExcellentOpinionExpressions, MovieOpinionEnum.Excellent);
                        SetUpCritic(FilesOpinionMapper.Instance.JustGoodOpinionExpressions, MovieOpinionEnum.JustGood);
                        goto case MovieOpinionEnum.None;

                    case MovieOpinionEnum.Bad:
                        SetUpCritic(FilesOpinionMapper.Instance.BadOpinionExpressions, MovieOpinionEnum.Bad);
                        goto case MovieOpinionEnum.None;

                    case MovieOpinionEnum.None:
                        // The critic is attached only when the commentator has no critic for
                        // MovieLink yet, so a second critic for the same movie is not added.
                        if (!Commentator.Critics.All(a => a.MovieLink != MovieLink))
                            break;
                        Commentator.Critics.Add(Critics);
                        break;

                    default:
                        // Any other opinion value throws here and is logged by the catch below, so
                        // the critic is not attached.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"****error SetUpCritics  : {e}");
            }
        }

        /// <summary>
        /// On construit l'objet critique
        /// </summary>
        private void SetUpCritic(System.Collections.Generic.List<string> expressions, MovieOpinionEnum opinionType)
        {
            // Each expression has the form key//value: with "superbe//très beau", a comment
            // containing "superbe" adds "très beau". A failure on one expression is logged, and
            // the others still run.
            expressions.ForEach(expression =>
            {
                try
                {
                    string[] splitKeyAndValue = expression.Split(new[] { "//" }, StringSplitOptions.None);
                    string key = splitKeyAndValue[0];
                    // Without "//" in the expression, the whole expression serves as both the key
                    // and the stored phrase.
                    string valueExpresion = splitKeyAndValue.Length > 1 ? splitKeyAndValue[1] : splitKeyAndValue[0];

                    // The key goes into the pattern unescaped, so any regex characters in it act
                    // as regex syntax.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(Utility.RemoveBlankSpace(Critics.Comment).ToLower(), @"^.*" + key.Trim().ToLower() + ".*$"))
                        return;
                    // Phrases are stored in lower case and are skipped when already present,
                    // compared case-insensitively.
                    if (Critics.Sentences.Select(a => a.ToLower()).All(a => a != valueExpresion.ToLower()))
                        Critics.Sentences.Add(valueExpresion.ToLower());
                }
                catch (Exception e)
                {
                    Logger.Info($"****error SetUpCritic  : {e.ToString()}");
                }
            });
        }
    }
}
