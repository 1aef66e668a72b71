using System;
using System.Collections.Generic;
using System.Threading;

namespace WowPlus
{
    /// <summary>
    /// Stand-in for the WowPlus online-query engine (plug-in servers that run Lua commands inside
    /// game clients and report what they see). The engine itself is not rebuilt: no plug-in server
    /// is attached here, so IsStarted is false and PlusCount is 0. A command handed to
    /// BeginExecute is queued, and its callback runs with the command unanswered (Result null).
    /// </summary>
    public class CWowPlus
    {
        public static readonly CWowPlus Value = new CWowPlus();

        /// <summary>
        /// Minutes a command may wait for a plug-in server.
        /// </summary>
        public static long DefaultTimeout = 1;

        private readonly List<CWowCommand> _commands = new List<CWowCommand>();

        public bool IsStarted
        {
            get { return PlusCount > 0; }
        }

        public long PlusCount
        {
            get { return 0; }
        }

        public CWowCommand[] CommandList
        {
            get { lock (_commands) return _commands.ToArray(); }
        }

        public void BeginExecute(CWowCommand command, AsyncCallback callback, object state)
        {
            lock (_commands) _commands.Add(command);
            CommandResult result = new CommandResult(command, state);
            ThreadPool.QueueUserWorkItem(delegate
            {
                lock (_commands) _commands.Remove(command);
                if (callback != null) callback(result);
            });
        }

        public CWowCommand EndExecute(IAsyncResult ar)
        {
            return ((CommandResult)ar).Command;
        }

        private class CommandResult : IAsyncResult
        {
            public CommandResult(CWowCommand command, object state)
            {
                Command = command;
                AsyncState = state;
            }

            public CWowCommand Command { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get { return true; } }
        }
    }
}
