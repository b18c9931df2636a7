/*
 * Checks two rules resolved from the shared Unity container. The list completor merges parsed
 * actors into a stored list. The filmography adder records a person's role on a film and persists
 * it only once when called twice.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Persons.Builders;
using Common.Datas;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Unity;
using Xunit;

namespace CineBot.Tests
{
    [Collection("stand-ins")]
    public class FilmRuleTests
    {
        [Fact]
        public void CastMergeKeepsTheStoredEntriesFillsWhatTheyLackAndAddsTheNewOnes()
        {
            var stored = new List<Actor> { new Actor { Link = "l1", FullName = "Paul Girard", Role = "Marc" } };
            var parsed = new List<Actor> { new Actor { Id = "p1", Link = "l1", FullName = "P. Girard", Role = "Luc" }, new Actor { Id = "p2", Link = "l2", Role = "Jeanne" } };

            // Complete takes the parsed list first and the stored list second. Stored entries keep
            // their own name and role and gain the parsed Id, and unmatched parsed entries are
            // appended.
            UnityContainerCommon.GetContainer().Resolve<IMissingDataListCompletor>().Complete(parsed, stored);

            // Worked result: l1 keeps "Paul Girard" and "Marc" but takes Id p1, and l2 is added as
            // p2 with no name.
            Assert.Equal(new[] { ("p1", "Paul Girard", "Marc"), ("p2", null, "Jeanne") }, stored.Select(a => (a.Id, a.FullName, a.Role)));
        }

        [Fact]
        public void FilmographyAdderStoresThePersonWithEachFilmOnce()
        {
            StandIns.SetData();
            var person = new Person { Link = "l1", FullName = "Paul Girard" };
            var film = new Cinema { Id = "c110", Link = "f110", Name = "Le Grand Voyage" };
            var adder = UnityContainerCommon.GetContainer().Resolve<IFilmographyAdder>();

            adder.AddSkillFromMovie(person, film, FilmographyType.Actor, "Marc");
            // The second identical call must not add a second person, filmography entry or child,
            // as the Single checks below show.
            adder.AddSkillFromMovie(person, film, FilmographyType.Actor, "Marc");

            var child = Assert.Single(Assert.Single(MongoContext.Instance.PersonFactory.GetItems()).Filmography.Single().Children);
            Assert.Equal(("c110", "Marc", FilmographyChildLabelType.Role), (child.Film.Id, child.Value, child.LabelType));
        }
    }
}
