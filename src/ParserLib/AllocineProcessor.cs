/*
 * Runs one scraping or maintenance job, picked from the command-line arguments. Process treats
 * param[0] as "-mode" and param[1] as the mode name. The RSS modes and "ping" are checked first
 * and return without starting a browser. Every other mode shares one Chrome driver, built from the
 * "chrome-driver-location" app setting and disposed when the chosen branch ends. Numeric arguments
 * are read from param[3] (a page count or start offset) and param[5] (a batch size). Batch modes
 * read stored movies or persons from MongoContext, keep those missing some data, rebuild it
 * through page builders and persist the result.
 */
using CineBot.Parser;
using CineBot.Parser.Builders;
using Common.CineData;
using Common.SharedObject;
using Common.SharedObject.Cinema;
using Common.SharedObject.Persons;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Evrifen.Service.Utilities;
using Evrifen.Rss.Parser;
using BotWakeful.Handler;
using Common.PageParser;
using GoogleMoviesParser;
using MoreLinq;

namespace CineBot.ParserLib
{
	public class AllocineProcessor : Processors.Processor
	{
		/// <summary>
		/// Set only by the "series" mode, so it stays null after any other mode.
		/// </summary>
		public AllocineSeriesBuilder SeriesBuilder;

		public AllocineProcessor( String url )
			: base( url )
		{

		}

		/// <summary>
		/// Does nothing here; all work happens in Process.
		/// </summary>
		public override void Load()
		{

		}

		public override void Process( String[] param )
		{
			// The mode must equal an RssParserType member name exactly, since the check compares
			// ToString results case-sensitively. If the factory returns null, control falls
			// through to the remaining checks instead of returning.
			if( param[ 0 ] == "-mode" && Enum.GetValues( typeof( RssParserType ) ).Cast<RssParserType>().Any( a => a.ToString() == param[ 1 ] ) )
			{
				RssParser rssParser = RssPraserFabric.Instance.Get( param[ 1 ].ToEnum<RssParserType>() );

				if( rssParser != null )
				{
					rssParser.Parse();
					return;
				}
			}

			if( param[ 0 ] == "-mode" && param[ 1 ] == "ping" )
			{
				BotWakefulHandler handler = new BotWakefulHandler();
				handler.Ping();

				return;
			}

			// The driver is created only after the RSS and ping checks. The using block disposes
			// it when the branch finishes, including when an exception escapes.
			using( var driver = new OpenQA.Selenium.Chrome.ChromeDriver( ConfigurationManager.AppSettings[ "chrome-driver-location" ] ) )
			{
				if( param[ 0 ] == "-mode" && param[ 1 ] == "series" )
				{
					SeriesBuilder = new AllocineSeriesBuilder( driver, Url );
					SeriesBuilder.Build();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "cinema" )
				{
					// param[3] is parsed as an int and passed with the "/films/" path. int.Parse
					// throws if that argument is absent or not numeric.
					var cinemaParserPage = new AllocineCinemaBuilderPages( driver, Url, "/films/", int.Parse( param[ 3 ] ) );
					cinemaParserPage.Build();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "cinemaalwaysshowing" )
				{
					var cinemaParserPage = new AllocineCinemaBuilderPages( driver, Url, "/film/aucinema/", int.Parse( param[ 3 ] ) );
					cinemaParserPage.Build();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ].ToLower() == "cinemareleasesoftheweek" )
				{
					var cinemaParserPage = new AllocineCinemaBuilderPages( driver, Url, "/film/sorties-semaine/", int.Parse( param[ 3 ] ) );
					cinemaParserPage.Build();
				}
                else if( param[ 0 ] == "-mode" && param[ 1 ].ToLower() == "cinemanext" )
                {
                    var cinemaParserPage = new AllocineCinemaBuilderPages( driver, Url, "/film/attendus/", int.Parse( param[ 3 ] ) );
                    cinemaParserPage.Build();
                }
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "person" )
				{
					var personBuilder = new AllocinePersonBuilderPages( driver, Url );
					personBuilder.Build();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "trailer" )
				{
					var trailerBuilder = new AllocineCinemaBuilderTopTrailerPages( driver, Url + "/video/bandes-annonces/plus-recentes/" );
					trailerBuilder.Build();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "news" )
				{
				}
				else if( param[ 0 ] == "-mode" && ( param[ 1 ] == "provider-by-google" || param[ 1 ] == "provider-by-senscritique" || param[ 1 ] == "provider-by-cinetrafic" ) )
				{
					// All three provider names go straight to ProviderMovieFabric, which chooses
					// the WebPageParser for that name.
					WebPageParser webParser = ProviderMovieFabric.Instance.Get( param[ 1 ] );
					webParser.Parse();
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "critics" )
				{
					// Every stored movie is revisited through its own Link. Save runs only when
					// IsReadyToSave is true; otherwise that movie is left unchanged.
					MongoContext.Instance.CinemaFactory.GetItems().ForEach( a =>
					{
						var criticsBuilder = new AllocineCinemaCriticsOnCommentsBuilder( driver, a.Link, a );
						criticsBuilder.Build();

						if( criticsBuilder.IsReadyToSave() )
							criticsBuilder.Save();
					} );
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "spectators-critics" )
				{
					var start = int.Parse( param[ 3 ] );
					var count = int.Parse( param[ 5 ] );

					// Keeps movies with no spectator critics whose release day is before today,
					// skips start of them and takes count. For example, start 100 and count 50
					// handle the 101st to 150th matches. The index from Select counts within this
					// batch from 0 and is used only in log lines.
					MongoContext.Instance.CinemaFactory.GetItems().Where( a => a.SpectatorCritics == null && a.ReleaseDate.Date < DateTime.Now.Date ).Skip( start ).Take( count ).Select( ( c, i ) => new { Cinema = c, index = i } ).ForEach( item =>
					{
						try
						{
							// TryAction receives 2 as its second argument. The outer catch logs
							// whatever still escapes, so one failing movie does not end the batch.
							Utility.TryAction( () =>
							{
								Logger.Info( string.Format( "parse movie : {0} - index : {1}", item.Cinema.Name, item.index ) );

								// Strips the fixed old-style film page prefix and the ".html"
								// suffix to leave the film id. A link ending "cfilm=12345.html"
								// gives "12345", which the next line places between
								// "film/fichefilm-" and "/critiques/spectateurs/" on the site
								// root.
								var link = item.Cinema.Link.Replace( "http://www.allocine.fr//film/fichefilm_gen_cfilm=", string.Empty ).Replace( ".html", string.Empty );

								var url = string.Format( "{0}film/fichefilm-{1}{2}", "http://www.allocine.fr/", link, "/critiques/spectateurs/" );

								var criticBuilder = new AllocineDeepCriticsBuilder( driver, url, item.Cinema );
								Logger.Info( "build" );
								criticBuilder.Build();

								if( criticBuilder.IsReadyToSave() )
								{
									Logger.Info( "save" );
									criticBuilder.Save();
								}
								else
									Logger.Info( "no saved" );
							}, 2 );
						}
						catch( Exception exc )
						{
							Logger.Info( string.Format( "***** error : {0}", exc.ToString() ) );
						}
					} );
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "cinema-no-has-complete" )
				{
					var start = int.Parse( param[ 3 ] );
					var count = int.Parse( param[ 5 ] );

					// A movie with no Photo counts as incomplete. This loop has no try/catch, so
					// an exception from one movie stops the remaining movies and leaves the using
					// block.
					MongoContext.Instance.CinemaFactory.GetItems().Where( a => a.Photo == null ).Skip( start ).Take( count ).Select( ( c, i ) => new { Cinema = c, index = i } ).ForEach( item =>
					{
						Logger.Info( string.Format( " launch constructor builds for {0} - index {1}", item.Cinema.Name, item.index ) );

						var constructorBuilder = new AllocineCineBuilder.AllocineCinemaPartConstructorBuilder( driver, item.Cinema.Link, item.Cinema );

						Logger.Info( " launch constructor builds" );

						constructorBuilder.Build();

						var persister = new CinemaPersisters( item.Cinema );

						Logger.Info( " persist in database" );
						persister.Persist();

					} );
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "complete-awards" )
				{
					var start = int.Parse( param[ 3 ] );
					var count = int.Parse( param[ 5 ] );

					// Picks movies whose Awards is null or empty. A null list is replaced with an
					// empty one before building, so the builder always receives a list.
					MongoContext.Instance.CinemaFactory.GetItems().Where( a => a.Awards == null || !a.Awards.Any() ).Skip( start ).Take( count ).Select( ( c, i ) => new { Cinema = c, index = i } ).ForEach( item =>
					{

						try
						{
							if( item.Cinema.Awards == null )
								item.Cinema.Awards = new List<AwardForFilm>();

							Logger.Info( string.Format( " launch constructor builds for {0} - index {1}", item.Cinema.Name, item.index ) );

							var constructorBuilder = new AllocineCineBuilder.AllocineCinemaPartConstructorBuilder( driver, item.Cinema.Link, item.Cinema );

							Logger.Info( " launch constructor builds" );

							constructorBuilder.Build();

							var persister = new CinemaPersisters( item.Cinema );

							Logger.Info( " persist in database" );
							persister.Persist();
						}
						catch( Exception exc )
						{
							Logger.Info( string.Format( " Error {0}", exc.ToString() ) );
						}

					} );
				}
				else if( param[ 0 ] == "-mode" && param[ 1 ] == "refix-person-profile" )
				{
					var start = int.Parse( param[ 3 ] );
					var count = int.Parse( param[ 5 ] );

					var allMovies = MongoContext.Instance.CinemaFactory.GetItems();

					// Picks persons with neither a Photo nor any PromotionalPhotos, then rebuilds
					// and persists each one. allMovies is fetched once before the loop and reused
					// for every person.
					MongoContext.Instance.PersonFactory.GetItems().Where( a => a.Photo == null && !a.PromotionalPhotos.Any() ).Skip( start ).Take( count ).Select( ( pp, i ) => new { Person = pp, index = i } ).ForEach( item =>
					{

						try
						{
							Logger.Info( string.Format( " launch constructor builds for {0} - index {1}", item.Person.FullName, item.index ) );

							var constructorBuilder = new AllocinePersonPartConstructorBuilder( driver, item.Person.Link, item.Person );

							constructorBuilder.Build();

							var persister = new PersonPersisters( item.Person );

							persister.Persist();

                            // This return leaves the lambda only. It skips the movie updates for a
                            // person whose photo is still missing, and the loop goes on to the
                            // next person.
                            if( item.Person.Photo.IsNullOrEmpty() )
                                return;

							Logger.Info( "############set photo" );

							// Each of the four passes copies the new photo onto the first matching
							// credit (actor, producer, writer, director) in every movie whose list
							// links to this person. The whole movie is then written back. A movie
							// where the person holds several roles is updated once per role.
							allMovies.Where( a => a.Actors.Any() && a.Actors.Any( b => b.Link == item.Person.Link ) ).ForEach( movie =>
							{
								var actor = movie.Actors.FirstOrDefault( a => a.Link == item.Person.Link );
								actor.Photo = item.Person.Photo;

								MongoContext.Instance.CinemaFactory.Update( movie );
							} );

							allMovies.Where( a => a.Producers.Any() && a.Producers.Any( b => b.Link == item.Person.Link ) ).ForEach( movie =>
							{
								var producer = movie.Producers.FirstOrDefault( a => a.Link == item.Person.Link );
								producer.Photo = item.Person.Photo;

								MongoContext.Instance.CinemaFactory.Update( movie );
							} );

							allMovies.Where( a => a.Writers.Any() && a.Writers.Any( b => b.Link == item.Person.Link ) ).ForEach( movie =>
							{
								var writer = movie.Writers.FirstOrDefault( a => a.Link == item.Person.Link );
								writer.Photo = item.Person.Photo;

								MongoContext.Instance.CinemaFactory.Update( movie );
							} );

							allMovies.Where( a => a.Directors.Any() && a.Directors.Any( b => b.Link == item.Person.Link ) ).ForEach( movie =>
							{
								var director = movie.Directors.FirstOrDefault( a => a.Link == item.Person.Link );
								director.Photo = item.Person.Photo;

								MongoContext.Instance.CinemaFactory.Update( movie );
							} );
						}
						catch( Exception exc )
						{
							Logger.Info( "error" + exc.ToString() );
						}
					} );
				}
			}


		}
	}
}
