using System.Collections.Generic;
using System.Linq;
using Common.Datas;

namespace Common.Core.Activities.Deletors
{
    /// <summary>
    /// Deletes the stored activities whose user is no longer stored.
    /// </summary>
    public class IsolatedActivitiesDeletor : IIsolatedActivitiesDeletor
    {
        public void Delete()
        {
            var users = new HashSet<string>(MongoContext.Instance.UserConversationFactory.GetItems().Select(a => a.Id));
            MongoContext.Instance.ActivityFactory.Delete(a => !users.Contains(a.UserId));
        }
    }
}
