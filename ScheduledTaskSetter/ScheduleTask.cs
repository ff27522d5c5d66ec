/*
 * Registers a Windows Task Scheduler task named Schirmfoto that starts CaptureAndTray.exe from the
 * app directory at user logon. Main first deletes any existing task of that name whose author is
 * Obrotia, clearing the TaskScheduled and StartOnStartup entries, and then registers a new one.
 * The OS caption read through WMI picks the branch: on XP the task runs with the interactive
 * user's token, while elsewhere it runs at the highest run level. Errors are logged and never
 * rethrown.
 */
using System;
using System.IO;
using System.Management;
using Microsoft.Win32.TaskScheduler;

namespace ScheduledTaskSetter
{
  internal class ScheduleTask
  {
    /// <summary>
    /// start scheduled task setter app
    /// </summary>
    /// <param name="args"></param>
    public static void Main(string[] args)
    {
      // Removal runs before adding, so a task this helper made earlier is deleted before a new
      // definition is registered under the same name.
      RemoveScheduledTask();
      AddScheduledTask();
    }


    private static string GetOSFriendlyName()
    {
      // Stays empty when the WMI query returns no instance, and an empty caption then takes the
      // non-XP branch in AddScheduledTask.
      string result = string.Empty;
      using (var search = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
      using (ManagementObjectCollection found = search.Get())
      {
        foreach (ManagementObject os in found)
        {
          result = os["Caption"].ToString();
          break;
        }
      }
      return result;
    }
    
    
    /// <summary>
    /// set scheduled task for xp compatibility
    /// </summary>
    private static void SetApplicationTaskForXp()
    {
      try
      {
        using (var service = new TaskService())
        {
          TaskDefinition taskDefinition = service.NewTask();
          taskDefinition.RegistrationInfo.Description = "Runs Schirmfoto on startup";
          taskDefinition.RegistrationInfo.Author = "Obrotia";
          taskDefinition.Triggers.Add(new LogonTrigger());
          taskDefinition.Actions.Add(new ExecAction(Path.Combine(AbSettings.G.GetAppDirectory(), "CaptureAndTray.exe"), null, null));
          
          // XP has no run level, so the task runs as the interactive user who is logged on, with no
          // password.
          service.RootFolder.RegisterTaskDefinition("Schirmfoto", taskDefinition, TaskCreation.CreateOrUpdate, null, null, TaskLogonType.InteractiveToken, null);

          // This method has its own catch, so XP failures are logged here and never reach
          // AddScheduledTask's handler.
          AbSettings.G.Sk.SetEntry("TaskScheduled", true);
        }
      }
      catch (Exception exc)
      {
        AbSettings.G.log("Error when creating scheduled task for Schirmfoto on windows xp! " + exc);
        AbSettings.G.Sk.SetEntry("TaskScheduled", true);
      }
    }


    /// <summary>
    /// set scheduled task for startup 
    /// </summary>
    private static void AddScheduledTask()
    {
      try
      {
        // The caption is lowercased before the check, so a caption such as "Microsoft Windows XP
        // Professional" matches "windows xp".
        string osFriendlyName = GetOSFriendlyName();


        //Windows XP requires a special treatment
        if (osFriendlyName.ToLower().Contains(@"windows xp"))
          SetApplicationTaskForXp();
        else
        {
          using (var service = new TaskService())
          {
            TaskDefinition taskDefinition = service.NewTask();
            taskDefinition.RegistrationInfo.Author = "Obrotia";
            taskDefinition.RegistrationInfo.Description = "Runs Schirmfoto on startup";
            taskDefinition.Triggers.Add(new LogonTrigger());
            // Highest run level makes the task start elevated when the logged-on user has
            // administrator rights.
            taskDefinition.Principal.RunLevel = TaskRunLevel.Highest;
            var action = new ExecAction(Path.Combine(AbSettings.G.GetAppDirectory(), "CaptureAndTray.exe"), null, null);
            taskDefinition.Actions.Add(action);
            service.RootFolder.RegisterTaskDefinition(@"Schirmfoto", taskDefinition);

            AbSettings.G.Sk.SetEntry("TaskScheduled", true);
          }
        }
      }
      catch (Exception exc)
      {
        AbSettings.G.log("Error when creating scheduled task for Schirmfoto! " + exc);
        // The entry is also set on failure, so its value alone does not show whether registration
        // succeeded.
        AbSettings.G.Sk.SetEntry("TaskScheduled",true);
      }
    }



    /// <summary>
    /// remove scheduled task
    /// </summary>
    private static void RemoveScheduledTask()
    {
      try
      {
        using (TaskService service = new TaskService())
        {
          // GetTask gives null when no task has this name, and the author check leaves tasks from
          // other authors in place.
          var task = service.GetTask("Schirmfoto");
          if (task != null)
          {
            // only delete task if created by helper
            if (task.Definition.RegistrationInfo.Author == "Obrotia")
            {
              service.RootFolder.DeleteTask("Schirmfoto", true);
              AbSettings.G.Sk.RemoveEntry("TaskScheduled");
              AbSettings.G.Sk.RemoveEntry("StartOnStartup");
            }
          }
        }
      }
      catch (Exception exc)
      {
        // The exception is swallowed, so Main still goes on to AddScheduledTask.
        AbSettings.G.log("Error when trying do delete scheduled task! " + exc);
      }
    }
  }
}
