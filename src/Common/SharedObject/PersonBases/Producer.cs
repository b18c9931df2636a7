/*
 * A person credited as a producer, copyable from any person base.
 */
namespace Common.SharedObject.PersonBases
{
    public class Producer : PersonBase
    {
        public Producer()
        {
        }

        public Producer(PersonBase person) : base(person)
        {
        }
    }
}
