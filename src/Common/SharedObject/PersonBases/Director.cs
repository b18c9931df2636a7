/*
 * A person credited as a director, copyable from any person base.
 */
namespace Common.SharedObject.PersonBases
{
    public class Director : PersonBase
    {
        public Director()
        {
        }

        public Director(PersonBase person) : base(person)
        {
        }
    }
}
