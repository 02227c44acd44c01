/*
 * Contract for spawners that a level initializes, polls for new visual objects, and disposes.
 */
using System.Collections.Generic;

namespace Cylaza.Phone.GameEngine
{
    public interface ILifeTimeManager
    {
        bool Active { get; set; }

        List<VisualObject> CreateInstances();

        void Initialize();

        void Dispose();
    }
}
