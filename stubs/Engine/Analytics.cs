// Stand-in for Unity Analytics (Unity is not available here): prints each custom event and keeps it in Events for tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// Every event sent, in order (name, data; data empty when none was given).
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            eventData ??= new Dictionary<string, object>();
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Console.WriteLine("[Analytics] " + customEventName + " {" + string.Join(", ", eventData.Select(kv => kv.Key + ": " + kv.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
