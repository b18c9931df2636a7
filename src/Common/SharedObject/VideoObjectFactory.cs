/*
 * Creates an empty Video whose creation date is the local time of the call.
 */
using System;

namespace Common.SharedObject
{
    public class VideoObjectFactory : IVideoFactory
    {
        public Video CreateVideo()
        {
            return new Video { CreateDate = DateTime.Now };
        }
    }
}
