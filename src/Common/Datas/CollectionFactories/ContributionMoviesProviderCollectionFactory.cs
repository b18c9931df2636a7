using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class ContributionMoviesProviderCollectionFactory : CollectionFactory<ContributionMoviesProvider>
    {
        public ContributionMoviesProviderCollectionFactory(DocumentCollection<ContributionMoviesProvider> collection) : base(collection)
        {
        }

        /// <summary>
        /// The tags the providers gave the film of that name and year.
        /// </summary>
        public List<string> GetTagsByProviders(string name, string year)
        {
            return Collection.Find(a => a.Name == name && a.Year == year).SelectMany(a => a.Tags).Distinct().ToList();
        }
    }
}
