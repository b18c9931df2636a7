namespace CineBot.Data.Updaters
{
    /// <summary>
    /// Contract for passing person ids on.
    /// </summary>
    public interface IPersonIdTransmetor
    {
        void Trasmet();
    }
}
