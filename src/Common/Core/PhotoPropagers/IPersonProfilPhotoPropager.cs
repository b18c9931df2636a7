/*
 * Contract for copying one person's photo onto their stored appearances.
 */
using Common.SharedObject.Persons;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonProfilPhotoPropager
    {
        void Propage(Person person);
    }
}
