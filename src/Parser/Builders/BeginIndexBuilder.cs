/*
 * Stores an integer start index in a text file, Temp/beginIndex.txt, under the configured
 * chrome-driver-location folder. The constructor creates the folder if needed. GetIndex seeds the
 * file with "0" when it is absent and parses its contents, throwing if the text is not an integer.
 * UpdateIndex overwrites the file with the new value.
 */
using System.Configuration;
using System.IO;
using CineBot.Parser.Builders.AllocineCineBuilders;

namespace CineBot.Parser.Builders
{
    public class BeginIndexBuilder : IBeginIndexBuilder
    {
        readonly string _beginIndexFilePath;
        public BeginIndexBuilder()
        {
            string path = Path.Combine(ConfigurationManager.AppSettings["chrome-driver-location"], "Temp");
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);               
            }
            _beginIndexFilePath = Path.Combine(path, "beginIndex.txt");
        }

        public void UpdateIndex(int index)
        {
            File.WriteAllText(_beginIndexFilePath, index.ToString());
        }

        public int GetIndex()
        {
            if (!File.Exists(_beginIndexFilePath))
            {
                File.WriteAllText(_beginIndexFilePath, "0");
            }
            return System.Convert.ToInt32(File.ReadAllText(_beginIndexFilePath));
        }
    }
}
