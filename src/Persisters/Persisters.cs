using System;

namespace CineBot.Persisters
{
    /// <summary>
    /// Base for every persister: callers check IsReady before Persist, since Persist assumes its
    /// data is present.
    /// </summary>
    public abstract class Persisters
    {
        protected CineBot.BotService.BotServiceClient Proxy;

        protected Persisters()
        {
            // Each persister creates its own service client when constructed.
            Proxy = new CineBot.BotService.BotServiceClient();
        }

        public abstract Boolean IsReady();
        public abstract void Persist();
    }
}
