namespace CineBot.Parser
{
    using CineBot.BotService;

    using Common.SharedObject;
    using Common.SharedObject.ENews;
    using Common.SharedObject.Persons;

    using Evrifen.Service.Utilities;

    /// <summary>
    /// Base for savers. Each instance creates its own BotServiceClient when constructed. Subclasses
    /// say through IsReady whether there is anything to save, and write it in Persist.
    /// </summary>
    public abstract class Persisters
    {
        protected BotServiceClient Proxy;

        public Persisters()
        {
            Proxy = new BotServiceClient();
        }

        public abstract bool IsReady();

        public abstract void Persist();
    }
}
