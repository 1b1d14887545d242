using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Threading;

namespace NewMiniBatteryExplorer
{
  static class Program
  {
    static Mutex mtx;

    public static bool nVerboseDebug = false;

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
      //Code added to enforce only one instance of the application
      bool bKilled = false;  // did we actually kill any processes?
      bool bForceExit = false;
      DateTime tstart = DateTime.Now;
      TimeSpan span = new TimeSpan(0, 1, 0);  //1 minute
      int myProc = Process.GetCurrentProcess().Id;

      // Repeat until a full scan finds no other BatteryExplorer process or one minute has passed;
      // a scan that kills something forces another scan, so copies started meanwhile are caught
      // too.
      do
      { 
        Process[] localByName = Process.GetProcesses();
        bKilled = false;
        foreach (Process p in localByName)
        {
          // Matches by process name only, skipping this process's own Id; any other process with
          // that name is killed regardless of who started it.
          if (p.ProcessName.Trim() == "BatteryExplorer" && myProc != p.Id)
          { //assuming there can only be one instance of battery explorer running at a time
            Debug.WriteLine("BX: Killing existing BatteryExplorer.exe process with procID " + p.Id);
            try
            {
              p.Kill();   //kill the existing one
              bKilled = true;
            }
            catch (Exception killEx)
            {
              Debug.WriteLine("BX: Could not kill process with procID " + p.Id + ": " + killEx.Message);
            }
            Thread.Sleep(400);  // wait a little to let windows kill the process.
          }
        }
        if (!bKilled)
          Debug.WriteLine("BX: No existing BX processes found to kill");
        if ((DateTime.Now - tstart) > span)
        { //took too long to kill all instances of battery explorer, bail out...
          bForceExit = true;
          Debug.WriteLine("BX: ERROR - timed out trying to kill existing BatteryExplorer.exe processes.");
        }
      } while (bKilled && !bForceExit);

      // global mutex
      mtx = new Mutex(false, "BatteryExplorerApp");
      bool bAcquired;
      try
      {
        // Waits at most 500 ms; if another holder still owns the named mutex, startup stops with
        // the warning dialog.
        bAcquired = mtx.WaitOne(500, false);
      }
      catch (AbandonedMutexException)
      {
        // An AbandonedMutexException still leaves the calling thread owning the mutex, so treating
        // it as acquired keeps a killed predecessor from blocking startup.
        bAcquired = true;  // the previous owner was terminated, the mutex is now ours
      }
      if (bAcquired == false)
      {
        //Code added to enforce only one instance of the application
        //MessageBox alert for user 
        MessageBox.Show("Another instance of the application is already running.", 
          "Warning", 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Exclamation,
		      MessageBoxDefaultButton.Button1,
		      MessageBoxOptions.ServiceNotification);
      }
      else
      {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        MainApplicationForm mainForm = new MainApplicationForm();
        // Set after the form is constructed, so this only governs control access from other
        // threads from here on.
        Control.CheckForIllegalCrossThreadCalls = true;

        // Both handlers are hooked before Application.Run: ThreadException covers exceptions on
        // the UI thread, UnhandledException those from other threads.
        Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
        AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

        try
        {
          string logFile = null;
          // ConfigurationManager is consulted only when the config file sits in the current
          // directory, not necessarily the executable's folder; without it no log is written.
          if (File.Exists(Path.Combine(Environment.CurrentDirectory, "BatteryExplorer.exe.config")))
          {
            logFile = ConfigurationManager.AppSettings.Get("LogFile");
          }

          if (!String.IsNullOrEmpty(logFile))
          {
           try
           {
            // FileMode.Create truncates any earlier log on each start; FileShare.ReadWrite lets
            // other programs open the log while this process is still writing to it.
            Stream myFile = File.Open(Path.Combine(Environment.CurrentDirectory, logFile), FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            TextWriterTraceListener myListener = new TextWriterTraceListener(myFile); // path is relative to current directory
            myListener.IndentLevel = 1;
            myListener.IndentSize = 2;
            Trace.Listeners.Add(myListener);
            Trace.AutoFlush = true; 
            // The listener is added to both collections so Debug and Trace output reach the same
            // file; AutoFlush keeps the log complete if the process is killed.
            Debug.Listeners.Add(myListener);
            Debug.AutoFlush = true;
           }
           catch (Exception logEx)
           {
             Debug.WriteLine(logEx.ToString());
           }
          }

          Application.Run(mainForm);
        }
        catch (Exception x)
        {
          Debug.WriteLine(x.ToString());
        }
        finally // it should always be called no matter what happens...
        {
          // Runs after Application.Run returns or throws, so a later instance can acquire the
          // mutex.
          ReleaseMutex();
        }
      }
    }

    public static void ReleaseMutex()
    {
      try
      {
        // A closed or invalid handle would make ReleaseMutex throw, so it is checked first.
        if (!mtx.SafeWaitHandle.IsClosed && !mtx.SafeWaitHandle.IsInvalid)   // check if safe wait handle is closed or invalid
        {
          Debug.WriteLine("Program.ReleaseMutex: Releasing Mutex");
          mtx.ReleaseMutex();
          Debug.WriteLine("Program.ReleaseMutex: Mutex Released");
        }
        else
        {
          Debug.WriteLine("Program.ReleaseMutex: IsClosed or IsInvalid");
        }
      }
      catch (Exception e)
      {
        Debug.WriteLine("Program.ReleaseMutex: Exception: " + e.Message);
      }
    }

    /// <summary>
    /// this is catchall for exceptions over all threads.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      string txt = string.Empty;
      // ExceptionObject may not be an Exception; the cast would then throw inside this handler.
      Exception ex = (Exception)e.ExceptionObject;
      if (ex != null)
      {
        txt = ex.Message + System.Environment.NewLine + ex.Source + System.Environment.NewLine + ex.StackTrace;
      }
      else
      {
        txt = "Unhandled exception!";
      }
      MessageBox.Show(txt, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// Catches all exceptions in all threads
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
    {
      string txt = e.Exception.Message + System.Environment.NewLine + e.Exception.Source +
                   System.Environment.NewLine + e.Exception.StackTrace;

      MessageBox.Show(txt, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
    }
  }
}
