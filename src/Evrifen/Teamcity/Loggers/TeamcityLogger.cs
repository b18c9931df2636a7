/*
 * Forwards the provider logger's info, warning and error messages to the NLog logger given at
 * construction, one call each, with warnings going to NLog's Warn level.
 */
using NLog;

namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Writes every message through the given NLog logger.
    /// </summary>
    public class TeamcityLogger : IProviderLogger
    {
        private readonly Logger _logger;

        public TeamcityLogger(Logger logger)
        {
            _logger = logger;
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Warning(string message)
        {
            _logger.Warn(message);
        }

        public void Error(string message)
        {
            _logger.Error(message);
        }
    }
}
