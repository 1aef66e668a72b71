namespace BLL.Caching
{
    /// <summary>
    /// 问题订单刷新通知事件
    /// </summary>
   public class GoldSaleOrderProblemRefreshEventArgs
    {
        /// <summary>
        /// 事件携带的数据
        /// </summary>
        private object data;
        /// <summary>
        /// 事件类型
        /// </summary>
        private EventType eventType;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="eventType">事件类型</param>
        /// <param name="data">事件携带的数据</param>
        public GoldSaleOrderProblemRefreshEventArgs(EventType eventType, object data)
        {
            // Both values are stored as given; neither is checked for null, so Data may be null
            // for any event type.
            this.eventType = eventType;
            this.data = data;
        }

        /// <summary>
        /// 提供事件类型
        /// </summary>
        public EventType EventType
        {
            // Read-only: the type and data are fixed at construction, so one instance can be
            // handed to several listeners without them altering it.
            get
            {
                return eventType;
            }
        }

        /// <summary>
        /// 事件携带的数据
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
