using System;
using System.Collections.Generic;
using System.Linq;
using Addin.Common.Configuration;
using Shared.Core;

namespace Addin.Common.Core
{
    /// <summary>
    /// One sync session: its id and its status lines, oldest first, each with its time.
    /// </summary>
    [Serializable]
    public class LogSession
    {
        public string Id;
        public List<string> Lines = new List<string>();
    }

    /// <summary>
    /// The status lines of every sync session, kept in logs.dat of the profile: read when the
    /// logger is created, written on each new line.
    /// </summary>
    public class EventsLogger : BinarySerializableObject
    {
        private static EventsLogger instance;

        public static EventsLogger Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventsLogger();
                }
                return instance;
            }
        }

        /// <summary>
        /// Sessions in the order they started.
        /// </summary>
        public List<LogSession> LogSessions { get; private set; }

        public EventsLogger()
        {
            LogSessions = new List<LogSession>();
            filePath = Settings.LogsFilePath;
            GetObjectForSerialization = () => LogSessions;
            SetObjectAfterDeserialization = (sessions) => LogSessions = (List<LogSession>)sessions;
            LoadFromFile();
        }

        /// <summary>
        /// Status lines come on the helper's callback thread; the first line of an id starts its
        /// session.
        /// </summary>
        public void AddEvent(string sessionId, string state)
        {
            lock (fileAccessLockObject)
            {
                LogSession session = LogSessions.FirstOrDefault(x => x.Id == sessionId);
                if (session == null)
                {
                    session = new LogSession { Id = sessionId };
                    LogSessions.Add(session);
                }
                session.Lines.Add(string.Format("{0:G}  {1}", DateTime.Now, state));
                SaveToFile();
            }
        }
    }
}
