/*
 * Contract for deleting the stored activities that no stored user owns.
 */
namespace Common.Core.Activities.Deletors
{
    public interface IIsolatedActivitiesDeletor
    {
        void Delete();
    }
}
