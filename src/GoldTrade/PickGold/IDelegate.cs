namespace PickGold
{
    /// <summary>
    /// A method call packed with its arguments, so that it can be handed on (Trigger.Send,
    /// Trigger.Synchronous) and run later on the receiving side.
    /// </summary>
    public interface IDelegate
    {
        /// <summary>
        /// Runs the packed call and returns what the method returned.
        /// </summary>
        object Invoke();
    }
}
