/*
 * Tests write events through one EventsLogger and read them back through new instances, which load
 * Settings.LogsFilePath when constructed. Events with the same session id gather under one
 * session, in the order the ids first appear. A corrupt file makes construction throw, yet later
 * writes still replace it.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Addin.Common.Configuration;
using Addin.Common.Core;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class EventsLoggerTests
    {
        [Fact]
        public void LinesGroupBySessionAndAreReadBackFromTheFile()
        {
            TestHost.ResetSettings();
            var logger = new EventsLogger();
            logger.AddEvent("first", "Sync started");
            logger.AddEvent("second", "Backup started");
            logger.AddEvent("first", "Sync done");

            // A fresh logger sees only what the first one wrote to the file, so this checks
            // persistence rather than memory.
            var sessions = new EventsLogger().LogSessions;

            // "first" stays ahead even though its last line came after "second".
            Assert.Equal(new[] { "first", "second" }, sessions.Select(x => x.Id).ToArray());
            Assert.Equal(2, sessions[0].Lines.Count);
            Assert.EndsWith("Sync started", sessions[0].Lines[0]);
            Assert.EndsWith("Sync done", sessions[0].Lines[1]);
            Assert.EndsWith("Backup started", Assert.Single(sessions[1].Lines));
        }

        [Fact]
        public void ACorruptLogFailsItsLoadButLeavesTheFileFreeForSaves()
        {
            TestHost.ResetSettings();
            // Built before the file is corrupted, so it can still add events below.
            var logger = new EventsLogger();
            File.WriteAllText(Settings.LogsFilePath, "not a log");
            // The failed load must not keep the file open, or the save below could not write it.
            Assert.Throws<SerializationException>(() => new EventsLogger());

            logger.AddEvent("first", "Sync started");

            // Loading works again and finds one session, so the save replaced the corrupt content.
            Assert.Single(new EventsLogger().LogSessions);
        }
    }
}
