namespace CineBot.Data.Updaters
{
    /// <summary>
    /// Contract for passing person ids on; its spelling must match implementers.
    /// </summary>
    public interface IPersonIdTransmetor
    {
        void Trasmet();
    }
}
