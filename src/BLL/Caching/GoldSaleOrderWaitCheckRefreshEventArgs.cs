using BLL.Caching;

namespace BLL.Caching
{
    /// <summary>
    /// 等待通知刷新事件 Args
    /// </summary>
    public class GoldSaleOrderWaitCheckRefreshEventArgs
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
        public GoldSaleOrderWaitCheckRefreshEventArgs(EventType eventType, object data)
        {
            // Both values are kept as passed in; no null check is made, so listeners must allow
            // for a null Data.
            this.eventType = eventType;
            this.data = data;
        }

        /// <summary>
        /// 提供事件类型
        /// </summary>
        public EventType EventType
        {
            // No setter is exposed, so the event type and payload cannot change after the args
            // object is built and shared.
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
