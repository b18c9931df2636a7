/*
 * A person credited as a creator, copyable from any person base.
 */
namespace Common.SharedObject.PersonBases
{
    public class Creator : PersonBase
    {
        public Creator()
        {
        }

        public Creator(PersonBase person) : base(person)
        {
        }
    }
}
