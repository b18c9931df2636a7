using System;

namespace Common.SharedObject.Activities
{
    /// <summary>
    /// Something a user did, stored with the id of that user.
    /// </summary>
    public class Activity
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
    }
}
