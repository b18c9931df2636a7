/*
 * Stored projection rooms, found by exact name with the first match or null returned;
 * AddProjectionRoom stores a room without checking whether one of that name exists.
 */
using System.Linq;
using Common.SharedObject.Cinemas;
using MongoDB.Stub;

namespace Common.Datas.CollectionFactories
{
    public class ProjectionRoomCollectionFactory : CollectionFactory<ProjectingRoom>
    {
        public ProjectionRoomCollectionFactory(DocumentCollection<ProjectingRoom> collection) : base(collection)
        {
        }

        public ProjectingRoom GetRoom(string name)
        {
            return Collection.Find(a => a.Name == name).FirstOrDefault();
        }

        public void AddProjectionRoom(ProjectingRoom room)
        {
            Add(room);
        }
    }
}
