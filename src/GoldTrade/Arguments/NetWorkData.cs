using System;
using PickGold;

namespace Arguments
{
    /// <summary>
    /// What Trigger.Synchronous carries to the other side: the packed event call.
    /// </summary>
    [Serializable]
    public class NetWorkData
    {
        public NetWorkData(IDelegate handler)
        {
            Handler = handler;
        }

        public IDelegate Handler { get; private set; }
    }
}
