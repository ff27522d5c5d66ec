// Stand-in for the Windows Task Scheduler service (Microsoft.Win32.TaskScheduler): the served package
// only talks to that service over COM. Each task is kept as a readable file, <name>.task, in one
// folder: the TASKSCHEDULER_FOLDER environment variable, else TaskScheduler under the user's
// application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskCreation
    {
        Create = 2,
        Update = 4,
        CreateOrUpdate = 6
    }

    public enum TaskLogonType
    {
        None,
        Password,
        S4U,
        InteractiveToken,
        Group,
        ServiceAccount,
        InteractiveTokenOrPassword
    }

    public enum TaskRunLevel
    {
        LUA,
        Highest
    }

    public class TaskService : IDisposable
    {
        public TaskService()
        {
            string folder = Environment.GetEnvironmentVariable("TASKSCHEDULER_FOLDER");
            RootFolder = new TaskFolder(string.IsNullOrEmpty(folder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaskScheduler")
                : folder);
        }

        public TaskFolder RootFolder { get; }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>The registered task of that name, or null.</summary>
        public Task GetTask(string taskPath)
        {
            return RootFolder.Read(taskPath);
        }

        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        private readonly string folder;

        internal TaskFolder(string folder)
        {
            this.folder = folder;
        }

        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            return RegisterTaskDefinition(path, definition, TaskCreation.CreateOrUpdate, null, null, TaskLogonType.InteractiveToken, null);
        }

        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType, string userId, string password, TaskLogonType logonType, string sddl)
        {
            string file = FileOf(path);
            bool exists = File.Exists(file);
            if (exists && createType == TaskCreation.Create)
                throw new InvalidOperationException("The task " + path + " already exists.");
            if (!exists && createType == TaskCreation.Update)
                throw new FileNotFoundException("The task " + path + " does not exist.", file);
            definition.Principal.UserId = userId;
            definition.Principal.LogonType = logonType;
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file, definition.ToLines());
            return new Task(path, definition);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists)
        {
            string file = FileOf(name);
            if (!File.Exists(file))
            {
                if (exceptionOnNotExists)
                    throw new FileNotFoundException("The task " + name + " does not exist.", file);
                return;
            }
            File.Delete(file);
        }

        internal Task Read(string name)
        {
            string file = FileOf(name);
            return File.Exists(file) ? new Task(name, TaskDefinition.FromLines(File.ReadAllLines(file))) : null;
        }

        private string FileOf(string name)
        {
            return Path.Combine(folder, name.TrimStart('\\') + ".task");
        }
    }

    public class Task
    {
        internal Task(string name, TaskDefinition definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; }

        public TaskDefinition Definition { get; }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();

        public List<Trigger> Triggers { get; } = new List<Trigger>();

        public List<Action> Actions { get; } = new List<Action>();

        public TaskPrincipal Principal { get; } = new TaskPrincipal();

        internal IEnumerable<string> ToLines()
        {
            yield return "Author=" + RegistrationInfo.Author;
            yield return "Description=" + RegistrationInfo.Description;
            yield return "UserId=" + Principal.UserId;
            yield return "LogonType=" + Principal.LogonType;
            yield return "RunLevel=" + Principal.RunLevel;
            foreach (Trigger trigger in Triggers)
                yield return "Trigger=" + trigger.Kind;
            foreach (ExecAction action in Actions.OfType<ExecAction>())
                yield return "Exec=" + action.Path + "|" + action.Arguments + "|" + action.WorkingDirectory;
        }

        internal static TaskDefinition FromLines(IEnumerable<string> lines)
        {
            var definition = new TaskDefinition();
            foreach (string line in lines)
            {
                int split = line.IndexOf('=');
                string key = line.Substring(0, split), value = line.Substring(split + 1);
                switch (key)
                {
                    case "Author": definition.RegistrationInfo.Author = value; break;
                    case "Description": definition.RegistrationInfo.Description = value; break;
                    case "UserId": definition.Principal.UserId = value; break;
                    case "LogonType": definition.Principal.LogonType = (TaskLogonType)Enum.Parse(typeof(TaskLogonType), value); break;
                    case "RunLevel": definition.Principal.RunLevel = (TaskRunLevel)Enum.Parse(typeof(TaskRunLevel), value); break;
                    case "Trigger": if (value == "Logon") definition.Triggers.Add(new LogonTrigger()); break;
                    case "Exec":
                        string[] parts = value.Split('|');
                        definition.Actions.Add(new ExecAction(parts[0], parts[1], parts[2]));
                        break;
                }
            }
            return definition;
        }
    }

    public class RegistrationInfo
    {
        public string Author { get; set; }

        public string Description { get; set; }
    }

    public class TaskPrincipal
    {
        public string UserId { get; set; }

        public TaskLogonType LogonType { get; set; }

        public TaskRunLevel RunLevel { get; set; }
    }

    public abstract class Trigger
    {
        internal abstract string Kind { get; }
    }

    public class LogonTrigger : Trigger
    {
        internal override string Kind
        {
            get { return "Logon"; }
        }
    }

    public abstract class Action
    {
    }

    public class ExecAction : Action
    {
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }

        public string Path { get; }

        public string Arguments { get; }

        public string WorkingDirectory { get; }
    }
}
