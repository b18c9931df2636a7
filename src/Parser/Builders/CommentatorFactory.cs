/*
 * Base for factories that turn a comment node into a Commentator with one critic entry. A
 * subclass's Build sets Commentator, its Critics list, Critics and Comment, then calls
 * SetUpCritics. That method matches the comment against opinion expression lists, collects the
 * matched sentences and stores the critic on the Commentator. A failure there, including a field
 * still null, is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CineBot.BotService;
using Common.FilesMapper;
using Common.SharedObject.Critics;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace CineBot.Parser.Builders
{
    public abstract class CommentatorFactory : EntityFactory
    {
        protected BotServiceClient Proxy;
        public Commentator Commentator { get; protected set; }
        public string Comment;
        protected string MovieLink;
        protected EntityCritics Critics;

        public CommentatorFactory(HtmlNode node, string movieLink)
            : base(node)
        {
            Proxy = new BotServiceClient();
            MovieLink = movieLink;
        }

        protected void SetUpCritics()
        {
            try
            {
                // Positive opinions scan both positive lists, so one comment can collect sentences
                // from each; every other opinion, including None, scans the bad list.
                if (Critics.Opinion == MovieOpinionEnum.Excellent ||
                    Critics.Opinion == MovieOpinionEnum.JustGood)
                {
                    SetUpCritic(FilesOpinionMapper.Instance.ExcellentOpinionExpressions, MovieOpinionEnum.Excellent);
                    SetUpCritic(FilesOpinionMapper.Instance.JustGoodOpinionExpressions, MovieOpinionEnum.JustGood);
                }
                else
                {
                    SetUpCritic(FilesOpinionMapper.Instance.BadOpinionExpressions, MovieOpinionEnum.Bad);
                }

                if (Critics.Opinion != MovieOpinionEnum.None)
                {
                    // An existing critic for the same movie whose sentences are all among the new
                    // ones is replaced in place; otherwise the critic is appended. If more than
                    // one critic matches, SingleOrDefault throws and the error is logged.
                    var existingCritic = Commentator.Critics.SingleOrDefault(
                        a =>
                            a.MovieLink == MovieLink && !a.Sentences.Except(Critics.Sentences).Any());
                    if (existingCritic == null)
                        Commentator.Critics.Add(Critics);
                    else
                        Commentator.Critics[Commentator.Critics.IndexOf(existingCritic)] = Critics;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("****error SetUpCritics  : {0}", ex);
            }
        }

        private void SetUpCritic(List<string> expressions, MovieOpinionEnum opinionType)
        {
            expressions.ForEach(line =>
            {
                try
                {
                    // Each line reads 'expression//value': a comment matching the expression
                    // stores the value, and a line without '//' stores the expression itself.
                    var parts = line.Split(new string[] {"//"}, StringSplitOptions.None);
                    var expression = parts[0];
                    var valueExpresion = parts.Count() > 1 ? parts[1] : parts[0];
                    if (Regex.IsMatch(Utility.RemoveBlankSpace(Comment).ToLower(), "^.*" + expression.Trim().ToLower() + ".*$"))
                    {
                        // Sentences are kept lowercase and are added only when not already
                        // present, ignoring case.
                        if (
                            Critics.Sentences.Select(x => x.ToLower()).All(x => x != valueExpresion.ToLower()))
                            Critics.Sentences.Add(valueExpresion.ToLower());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Info("****error SetUpCritic  : {0}", ex);
                }
            });
        }
    }
}
