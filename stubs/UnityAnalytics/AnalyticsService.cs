// Stand-in for the Unity Analytics service: sends nothing; it keeps in memory the events recorded
// while data collection is started.
using System.Collections.Generic;

namespace Unity.Services.Analytics
{
    public class AnalyticsService
    {
        public static AnalyticsService Instance { get; } = new AnalyticsService();

        public bool IsCollecting { get; private set; }

        public List<string> RecordedEvents { get; } = new List<string>();

        public void StartDataCollection()
        {
            IsCollecting = true;
        }

        public void StopDataCollection()
        {
            IsCollecting = false;
        }

        public void RequestDataDeletion()
        {
            IsCollecting = false;
            RecordedEvents.Clear();
        }

        public void RecordEvent(string eventName)
        {
            if (IsCollecting)
            {
                RecordedEvents.Add(eventName);
            }
        }
    }
}
