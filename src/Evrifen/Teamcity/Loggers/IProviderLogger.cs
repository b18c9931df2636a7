namespace Evrifen.Teamcity.Loggers
{
    /// <summary>
    /// Logger handed to the builders and services, through the "logger" constructor argument.
    /// </summary>
    public interface IProviderLogger
    {
        void Info(string message);
        void Warning(string message);
        void Error(string message);
    }
}
