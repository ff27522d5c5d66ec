using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AbSettings;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace Tests
{
    public class ScheduleTaskTests : IDisposable
    {
        /// <summary>
        /// Registered tasks end up in this folder (the first test counts its files), so each test
        /// instance gets its own folder.
        /// </summary>
        private readonly string taskFolder = Path.Combine(Path.GetTempPath(), "tasks-" + Guid.NewGuid().ToString("N"));

        public ScheduleTaskTests()
        {
            // This is set before any TaskService is created in the test.
            Environment.SetEnvironmentVariable("TASKSCHEDULER_FOLDER", taskFolder);
            G.Sk.RemoveEntry("TaskScheduled");
            // StartOnStartup is seeded so the tests can see whether removing an earlier task
            // clears it.
            G.Sk.SetEntry("StartOnStartup", true);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TASKSCHEDULER_FOLDER", null);
            G.Sk.RemoveEntry("StartOnStartup");
            if (Directory.Exists(taskFolder))
                Directory.Delete(taskFolder, true);
        }

        private static void RunSetter()
        {
            // The string array is wrapped in an object array so that Invoke passes it as Main's
            // single argument.
            Assembly.Load("ScheduledTaskSetter").GetType("ScheduledTaskSetter.ScheduleTask").GetMethod("Main").Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void RegistersTheLogonTaskAndASecondRunReplacesIt()
        {
            RunSetter();
            TaskDefinition task = new TaskService().GetTask("Schirmfoto").Definition;
            Assert.Equal("Obrotia", task.RegistrationInfo.Author);
            Assert.Equal("Runs Schirmfoto on startup", task.RegistrationInfo.Description);
            Assert.IsType<LogonTrigger>(Assert.Single(task.Triggers));
            Assert.Equal(Path.Combine(G.GetAppDirectory(), "CaptureAndTray.exe"), ((ExecAction)Assert.Single(task.Actions)).Path);
            Assert.Equal(TaskRunLevel.Highest, task.Principal.RunLevel);
            Assert.Equal("True", G.Sk.GetValue("TaskScheduled", null));
            // The first run's own removal found no task, so StartOnStartup stayed.
            Assert.NotNull(G.Sk.GetEntry("StartOnStartup"));

            RunSetter();
            // A second run replaces the task rather than adding another file.
            Assert.Single(Directory.GetFiles(taskFolder));
            // The task of the earlier run was the helper's own: removing it cleared StartOnStartup.
            Assert.Null(G.Sk.GetEntry("StartOnStartup"));
            Assert.Equal("True", G.Sk.GetValue("TaskScheduled", null));
        }

        [Fact]
        public void TaskOfAnotherAuthorIsNotRemoved()
        {
            using (var service = new TaskService())
            {
                TaskDefinition other = service.NewTask();
                other.RegistrationInfo.Author = "Someone else";
                // Same task name but another author, so the helper leaves StartOnStartup in place.
                service.RootFolder.RegisterTaskDefinition("Schirmfoto", other);
            }
            RunSetter();
            Assert.NotNull(G.Sk.GetEntry("StartOnStartup"));
        }
    }
}
