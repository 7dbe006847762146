// Stand-in for the analytics service: it prints each event that it is given.
using System;

namespace Analytics
{
    public static class Tracker
    {
        public static void Send(string eventName)
        {
            Console.WriteLine("Analytics: " + eventName);
        }
    }
}
