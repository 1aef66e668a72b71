namespace BLL.Caching
{
    /// <summary>
    /// 游戏刷新通知事件Args
    /// </summary>
    public class GameRefreshEventArgs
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
        public GameRefreshEventArgs(EventType eventType, object data)
        {
            // The event type and payload are stored unchanged; Data is not validated and may be
            // null.
            this.eventType = eventType;
            this.data = data;
        }

        /// <summary>
        /// 提供事件类型
        /// </summary>
        public EventType EventType
        {
            // Read-only access keeps the args immutable once raised, so every listener sees the
            // same type and data.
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
