using System;
using MailModel;

namespace SynchroMessageQueue
{
    public static class Factory
    {
        public static void Send(string text, string MailTaskName, MissionInfo info)
        {
            throw new NotImplementedException("GoldTrade step 2: Sys");
        }
    }
}
