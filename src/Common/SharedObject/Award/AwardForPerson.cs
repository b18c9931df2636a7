/*
 * One award edition and year, with each film a person won or was nominated for.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Award
{
    public class AwardForPerson
    {
        public string Name { get; set; }
        public int EditionNumber { get; set; }
        public int Year { get; set; }
        public List<AwardItem> Items { get; set; } = new List<AwardItem>();
    }
}
