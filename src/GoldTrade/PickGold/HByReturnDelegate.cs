namespace PickGold
{
    /// <summary>
    /// A handler with a result: the first type argument is the result, the others the arguments.
    /// </summary>
    public delegate TResult HByReturnDelegate<TResult, T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);
}
