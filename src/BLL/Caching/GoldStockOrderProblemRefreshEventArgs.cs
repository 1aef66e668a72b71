namespace BLL.Caching
{
	/// <summary>
	/// Provides data for the events associated to a core entity cache refresh.
	/// </summary>
	public class GoldStockOrderProblemRefreshEventArgs
	{
        private object data;
        private EventType eventType;	


        /// <summary>
        /// Takes the event type first and the data second, the reverse of the order in
        /// GoldPriceConfigByUrlEventArgs.
        /// </summary>
        public GoldStockOrderProblemRefreshEventArgs(EventType eventType,object data)
        {
            this.eventType = eventType;
            this.data = data;
        }

        public EventType EventType
        {
            get
            {
                return eventType;
            }
        }

        /// <summary>
        /// The payload is untyped, so receivers must cast it according to EventType.
        /// </summary>
        public object Data
        {
            get
            {
                return data;
            }
        }
    }
}
