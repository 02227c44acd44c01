using System;
using System.Xml.Schema;


namespace Cylaza.BusinessEntities.Base
{
    /// <summary>
    /// Holds one process-wide IGraphNodeStateFactory that must be registered before use.
    /// </summary>
    public static class GraphNodeStateFactoryManager
    {
        #region private members
        private static object SyncLock = new object();
        private static IGraphNodeStateFactory DefaultInstance;
        #endregion


        #region public methods
        /// <summary>
        /// Registers a default factory instance of the specified type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public static void RegisterDefaultFactory<T>()
            where T : IGraphNodeStateFactory, new()
        {
            lock (SyncLock)
            {
                // For a value type default(T) is not null, so the default instance is kept instead
                // of calling new T().
                T instance = default(T);
                if (instance == null)
                {
                    instance = new T();
                }

                DefaultInstance = instance;
            }
        }


        /// <summary>
        /// Returns the registered default <see cref="IGraphNodeStateFactory"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown if no default factory has been registered.</exception>
        public static IGraphNodeStateFactory GetDefaultInstance()
        {
            // Throws until RegisterDefaultFactory has run.
            if (DefaultInstance == null)
            {
                throw new InvalidOperationException("The 'DefaultInstance of the IGraphNodeStateFactory is not initialized. " + 
                                                    "Call the 'RegisterDefaultFactory' method first.");
            }

            return DefaultInstance;
        }
        #endregion
    }
}
