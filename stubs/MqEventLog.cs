// Stand-in for the MqUtilsNET event log: writes each message as a line to the console.
using System;
namespace MqUtilsNET
{
    public static class MqEventLog
    {
        public static void LogInformation(string message)
        {
            Console.WriteLine(message);
        }
    }
}
