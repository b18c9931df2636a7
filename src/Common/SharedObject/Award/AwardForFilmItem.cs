/*
 * One nominee or winner of a film award: the film, its people and a value.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Award
{
    public class AwardForFilmItem
    {
        public AwardType Status { get; set; }
        public string Value { get; set; }
        public PersonBase Film { get; set; }
        public List<PersonBase> Persons { get; set; } = new List<PersonBase>();
    }
}
