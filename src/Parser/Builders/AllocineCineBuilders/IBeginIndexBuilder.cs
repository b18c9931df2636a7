/*
 * Stores an integer start index: UpdateIndex sets it and GetIndex reads it back.
 */
namespace CineBot.Parser.Builders.AllocineCineBuilders
{
    public interface IBeginIndexBuilder
    {
        void UpdateIndex(int index);
        int GetIndex();
    }
}
