using System;

namespace IBusiness
{
    /// <summary>
    /// Base of the business objects that are published through .NET Remoting.
    /// </summary>
    [Serializable]
    public class RemotingObject : MarshalByRefObject
    {
    }
}
