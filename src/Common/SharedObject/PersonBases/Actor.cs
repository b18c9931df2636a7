/*
 * A person credited as an actor, with a role and an evaluation.
 */
using Common.SharedObject;

namespace Common.SharedObject.PersonBases
{
    public class Actor : PersonBase
    {
        public string Role { get; set; }
        public EvaluatedElement EvaluateElement { get; set; }

        public Actor()
        {
        }

        /// <summary>
        /// Copies the base fields; the role and evaluation come over only from an Actor, and the
        /// evaluation object is shared, not copied.
        /// </summary>
        public Actor(PersonBase person) : base(person)
        {
            if (person is Actor actor)
            {
                Role = actor.Role;
                EvaluateElement = actor.EvaluateElement;
            }
        }
    }
}
