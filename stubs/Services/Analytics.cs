// Stand-in for the analytics service: custom events are kept in memory and logged, never sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Every event sent, as its name and its data.</summary>
        public static readonly List<string> Events = new List<string>();

        public static void CustomEvent(string customEventName)
        {
            CustomEvent(customEventName, new Dictionary<string, object>());
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = customEventName + string.Concat(eventData.Select(pair => " " + pair.Key + "=" + pair.Value));
            Events.Add(line);
            Debug.Log("Analytics: " + line);
        }
    }
}
