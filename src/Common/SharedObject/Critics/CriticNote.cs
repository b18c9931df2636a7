namespace Common.SharedObject.Critics
{
    /// <summary>
    /// The share and count of spectators who gave a film one note.
    /// </summary>
    public class CriticNote
    {
        public int Note { get; set; }
        public double VotersCountPourcent { get; set; }
        public int VotersCount { get; set; }
    }
}
