/*
 * Packs a delegate with an argument array so the call can be kept and run later through
 * IDelegate.Invoke. The generic subclasses only fix, at compile time, how many constructor
 * arguments there are and of which types. Storage and Invoke all come from the base class.
 */
using System;

namespace PickGold
{
    /// <summary>
    /// A delegate and the arguments to call it with.
    /// </summary>
    [Serializable]
    public class CDelegate : IDelegate
    {
        /// <summary>
        /// The array is stored as given, not copied, so later changes to it reach Invoke. By the
        /// params rule, a single null argument arrives as a null array rather than as one null
        /// element.
        /// </summary>
        public CDelegate(Delegate method, params object[] arguments)
        {
            Method = method;
            Arguments = arguments;
        }

        public Delegate Method { get; private set; }

        public object[] Arguments { get; private set; }

        public object Invoke()
        {
            // DynamicInvoke checks the argument count and types against the method only at run
            // time. An exception thrown inside the method comes back wrapped in a
            // TargetInvocationException.
            return Method.DynamicInvoke(Arguments);
        }
    }

    /// <summary>
    /// A packed call whose result is TResult and whose argument is T1.
    /// </summary>
    [Serializable]
    public class CDelegate<TResult, T1> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1) : base(method, arg1) { }
    }

    [Serializable]
    public class CDelegate<TResult, T1, T2> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1, T2 arg2) : base(method, arg1, arg2) { }
    }

    [Serializable]
    public class CDelegate<TResult, T1, T2, T3> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1, T2 arg2, T3 arg3) : base(method, arg1, arg2, arg3) { }
    }

    [Serializable]
    public class CDelegate<TResult, T1, T2, T3, T4> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1, T2 arg2, T3 arg3, T4 arg4) : base(method, arg1, arg2, arg3, arg4) { }
    }

    [Serializable]
    public class CDelegate<TResult, T1, T2, T3, T4, T5> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5) : base(method, arg1, arg2, arg3, arg4, arg5) { }
    }

    [Serializable]
    public class CDelegate<TResult, T1, T2, T3, T4, T5, T6> : CDelegate
    {
        public CDelegate(Delegate method, T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6) : base(method, arg1, arg2, arg3, arg4, arg5, arg6) { }
    }
}
