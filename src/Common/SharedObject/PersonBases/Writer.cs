/*
 * A person credited as a writer, copyable from any person base.
 */
namespace Common.SharedObject.PersonBases
{
    public class Writer : PersonBase
    {
        public Writer()
        {
        }

        public Writer(PersonBase person) : base(person)
        {
        }
    }
}
