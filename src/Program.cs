/*
 * Entry point: runs the Allocine processor on the site's root address and passes it the
 * command-line arguments.
 */
using CineBot.Processors;

namespace CineBot
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            new AllocineProcessor("http://www.allocine.fr").Process(args);
        }
    }
}
