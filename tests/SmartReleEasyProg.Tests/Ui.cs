/*
 * Gives each test its own temporary working folder, a MainForm, and a way to answer the modal
 * dialogs it opens, since ShowDialog would otherwise block the test. Run starts a WinForms timer
 * whose ticks fire inside the dialog's message loop; each tick records any message box text and
 * hands the dialog to an answer such as Reply. Attach starts SmartRele processes whose port
 * entries FTDI.Rescan finds in the same folder. Dispose kills those processes and removes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartReleEasyProg.Tests
{
  // Runs the program's forms in a working directory of their own, with simpleapps.xml copied
  // there, answers the dialogs that open, and attaches stand-in SmartRele (stubs/SmartRele).
  public class Ui : IDisposable
  {
    /// <summary>
    /// A new GUID for each instance keeps the folders of successive tests apart.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "smartrele-test-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Messages = new List<string>();
    public MainForm Main;
    private readonly List<Process> Devices = new List<Process>();
    private readonly string StartFolder = Directory.GetCurrentDirectory();

    public Ui(bool WithData = true)
    {
      Directory.CreateDirectory(Folder);
      if (WithData) File.Copy(Path.Combine(StartFolder, "simpleapps.xml"), Path.Combine(Folder, "simpleapps.xml"));
      // The current directory is shared by the whole process, so tests cannot run in parallel, and
      // the assembly disables parallelization.
      Directory.SetCurrentDirectory(Folder);
    }

    public static T Get<T>(object Owner, string Name)
    {
      // GetField returns null for an unknown name, which ends in a NullReferenceException here.
      return (T)Owner.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Owner);
    }

    public DataGridView Grid { get { return Get<DataGridView>(Main, "ParamsDataGridView"); } }
    public ComboBox Combo { get { return Get<ComboBox>(Main, "ProgramComboBox"); } }

    // Each dialog that opens while Act runs is handed to Answer; a message box's text is recorded.
    public void Run(Action Act, Action<Form> Answer)
    {
      System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer { Interval = 100 };
      Timer.Tick += (s, e) =>
      {
        // The open forms are copied first, because answering a dialog closes it and changes
        // Application.OpenForms while the loop walks it.
        foreach (Form Dialog in ToList(Application.OpenForms))
        {
          // CommForm is never answered or recorded; hidden and non-modal forms, the main form
          // among them, are skipped as well.
          if (!Dialog.Visible || !Dialog.Modal || Dialog is CommForm) continue;
          if (Dialog.GetType().Name == "MessageBoxForm") Messages.Add(Get<string>(Dialog, "msgbox_text"));
          Answer(Dialog);
        }
      };
      Timer.Start();
      // The timer is stopped and disposed even when Act throws, so no later tick answers a dialog
      // that belongs to another Run.
      try { Act(); }
      finally { Timer.Stop(); Timer.Dispose(); }
    }

    private static List<Form> ToList(FormCollection Forms)
    {
      List<Form> List = new List<Form>();
      foreach (Form Form in Forms) List.Add(Form);
      return List;
    }

    // Answers message boxes with Result and takes the port preselected in PortForm.
    public static Action<Form> Reply(DialogResult Result)
    {
      return Dialog =>
      {
        // A PortForm with no ports is left as it is; otherwise OK takes the preselected port.
        if (!(Dialog is PortForm)) Dialog.DialogResult = Result;
        else if (((PortForm)Dialog).PortComboBox.Items.Count > 0) Get<Button>(Dialog, "OkButton").PerformClick();
      };
    }

    public void Open()
    {
      Main = new MainForm();
      // Show runs inside Run, so a message box raised while the form loads is answered and
      // recorded.
      Run(() => Main.Show(), Reply(DialogResult.OK));
    }

    public void Press(Keys Keys)
    {
      // Calls the protected OnKeyDown directly, so shortcuts reach MainForm's key handling as a
      // key press would.
      typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Main, new object[] { new KeyEventArgs(Keys) });
    }

    public void Attach(string PortName)
    {
      // The device program comes from the SMARTRELE_STUB environment variable and gets the port
      // name as its argument.
      Process Device = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("SMARTRELE_STUB"), PortName)
        { WorkingDirectory = Folder, UseShellExecute = false });
      Devices.Add(Device);
      // Waits at most 100 × 20 ms, about two seconds, for the port entry to appear; if it never
      // does, the test goes on without it.
      for (int i = 0; i < 100 && !File.Exists(Path.Combine(Folder, PortName)); i++) Thread.Sleep(20);
    }

    public void Dispose()
    {
      if (Main != null) Main.Dispose();
      foreach (Process Device in Devices) { Device.Kill(); Device.WaitForExit(); }
      // The original directory is restored before the folder is deleted.
      Directory.SetCurrentDirectory(StartFolder);
      Directory.Delete(Folder, true);
    }
  }
}
