using System;

namespace BLL.Caching
{
    /// <summary>
    /// Provides data for the events associated to a core entity cache refresh.
    /// </summary>
    public class GoldPriceConfigByUrlEventArgs
    {
        /// <summary>
        /// Both fields are set only in the constructor and exposed read-only.
        /// </summary>
        private object data;
        private EventType eventType;

        /// <summary>
        /// Gets the data provided to the event.
        /// </summary>
        public object Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Gets the type of event to which data is being provided.
        /// </summary>
        public EventType EventType
        {
            get
            {
                return eventType;
            }
        }

        /// <summary>
        /// Creates a new instance of the BLL.Caching.GoldPriceConfigByUrlEventArgs class.
        /// </summary>
        /// <param name="data">Data being provided to the event.</param>
        /// <param name="eventtype">Type of event to which data is being provided.</param>
        public GoldPriceConfigByUrlEventArgs(object data, EventType eventtype)
        {
            this.data = data;
            eventType = eventtype;
        }
    }
}
