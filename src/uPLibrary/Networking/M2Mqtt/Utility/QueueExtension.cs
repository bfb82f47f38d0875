using System;
using System.Collections;
using System.Collections.Generic;

namespace uPLibrary.Networking.M2Mqtt.Utility
{
    /// <summary>
    /// Useful extension for queue instances
    /// </summary>
    internal static class QueueExtension
    {
        /// <summary>
        /// Predicate delegate for Get extension method
        /// </summary>
        /// <param name="item">Item of queue searched</param>
        /// <returns>Condition to search</returns>
        internal delegate bool QueuePredicate(object item);

        /// <summary>
        /// Get an item from queue based on condition provided
        /// </summary>
        /// <param name="queue">Queue to search into</param>
        /// <param name="predicate">Lambda method to create condition</param>
        /// <returns>Item found</returns>
        internal static object Get(this Queue queue, QueuePredicate predicate)
        {
            // enumerate queued items
            foreach (object item in queue)
            {
                // search item based on predicate
                if (predicate(item))
                    return item;
            }

            // Returns the first match in dequeue order without removing it. Returns null when the
            // queue is empty or nothing matches.
            return null;
        }
    }
}
