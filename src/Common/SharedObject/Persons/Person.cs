/*
 * A person page's data: identity, birth, biography, filmography, photos by kind, awards and videos
 * by kind. Stored counts sit beside methods that count the lists themselves, and the two need not
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Award;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;

namespace Common.SharedObject.Persons
{
    public class Person : IScriptedMedia
    {
        public string Id { get; set; }
        public string Link { get; set; }
        public string FullName { get; set; }
        public string Photo { get; set; }
        public string Nationality { get; set; }
        public string BirthChaine { get; set; }
        public DateTime Birth { get; set; }
        public string BirthLocation { get; set; }
        public string Biography { get; set; }
        public DateTime? ParsedDate { get; set; }
        public List<string> Crafts { get; set; } = new List<string>();
        public List<FilmographyItem> Filmography { get; set; } = new List<FilmographyItem>();
        public int FilmographyCount { get; set; }
        public List<Photo> PromotionalPhotos { get; set; } = new List<Photo>();
        public List<Photo> MoviePhotos { get; set; } = new List<Photo>();
        public List<Photo> SeriesPhotos { get; set; } = new List<Photo>();
        public int PhotosCount { get; set; }
        public List<AwardForPerson> Awards { get; set; } = new List<AwardForPerson>();
        /// <summary>
        /// Videos are kept in sets, so adding one the set already holds as equal has no effect,
        /// with equality decided by Video.
        /// </summary>
        public HashSet<Video> InterviewVideos { get; set; } = new HashSet<Video>();
        public HashSet<Video> ReportsVideos { get; set; } = new HashSet<Video>();
        public HashSet<Video> MoviesVideos { get; set; } = new HashSet<Video>();
        public HashSet<Video> EmissionVideos { get; set; } = new HashSet<Video>();
        public HashSet<Video> SeriesVideos { get; set; } = new HashSet<Video>();
        public int VideosCount { get; set; }

        public string GetLink()
        {
            return Link;
        }

        public string GetName()
        {
            return FullName;
        }

        public int GetPhotosCount()
        {
            // Null lists count as zero: 3 promotional photos, 2 film photos and a null series list
            // give 5.
            return (PromotionalPhotos?.Count ?? 0) + (MoviePhotos?.Count ?? 0) + (SeriesPhotos?.Count ?? 0);
        }

        public int GetVideosCount()
        {
            // Sums the five sets, counting a null set as zero; a video held in two sets counts
            // twice.
            return new[] { InterviewVideos, ReportsVideos, MoviesVideos, EmissionVideos, SeriesVideos }.Sum(a => a?.Count ?? 0);
        }

        public int GetFilmsCount()
        {
            // Counts every child across all filmography items, so a film listed under two parts
            // counts twice; a null filmography gives 0.
            return Filmography?.Sum(a => a.Children.Count) ?? 0;
        }
    }
}
