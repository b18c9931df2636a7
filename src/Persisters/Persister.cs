/*
 * Abstract pair of a readiness check and a store step, both left for subclasses to implement.
 */
using System;

namespace Common.Persisters
{
    public abstract class Persister
    {
        public abstract Boolean IsReady();
        public abstract void Persist();
    }
}
