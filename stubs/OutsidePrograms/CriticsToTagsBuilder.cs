// Stand-in for the outside text classifier (Evrifen.Classifers.TextToTags): no classifier model is
// available here, so it only logs the films it was handed.
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using NLog;

namespace Evrifen.Classifers.TextToTags
{
    public interface ICriticsToTagsBuilder
    {
        void Build(IEnumerable<Cinema> films);
    }

    public class CriticsToTagsBuilder : ICriticsToTagsBuilder
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public void Build(IEnumerable<Cinema> films)
        {
            var list = films.ToList();
            Logger.Info($"classifier stand-in handed {list.Count} films: {string.Join(", ", list.Select(a => a.Name))}");
        }
    }
}
