/*
 * A channel a series airs on, with its logo.
 */
namespace Common.SharedObject.ESeries
{
    public class Channel
    {
        public string Name { get; set; }
        public string Logo { get; set; }
    }
}
