/*
 * Drives MainForm's write, read and production-data jobs against SmartRele processes that
 * Ui.Attach starts on named ports, and answers every dialog through Ui.Run. Each test builds its
 * own Ui, so its ports, working folder and recorded messages start empty. To check what a write
 * stored, Stored asks the device directly over its serial port rather than trusting the form.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SmartReleEasyProg.Tests
{
  public class DeviceTests
  {
    private const string Written = "Zvolený program byl úspěšně zapsán do SmartRele";
    private const string Read = "Program byl úspěšně načten ze SmartRele";

    // What the stand-in SmartRele on PortName holds, asked through its own protocol.
    private static string Stored(string PortName)
    {
      using (SerialPort Port = new SerialPort(PortName))
      {
        Port.Open();
        // The pause lets anything already on the line arrive, so the ReadExisting below discards
        // it and only the reply to RDSIMPLE is returned.
        Thread.Sleep(100);
        Port.ReadExisting();
        Port.Write("RDSIMPLE" + Environment.NewLine);
        Thread.Sleep(300);
        // The reply's lines are joined with single spaces and trimmed, so a multi-line dump
        // compares as one string.
        return Port.ReadExisting().Replace(Environment.NewLine, " ").Trim();
      }
    }

    private static void Click(Ui Ui, string Button)
    {
      // Buttons are private fields of MainForm, reached by name through Ui.Get.
      Ui.Get<Button>(Ui.Main, Button).PerformClick();
    }

    [Fact]
    public void NoProgrammerGivesTheWarningAndCancelEndsTheJob()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        // With no COM entry in the folder no programmer is found, and answering its warning with
        // Cancel ends the job, so that warning is the only message.
        Ui.Run(() => Click(Ui, "WriteButton"), Ui.Reply(DialogResult.Cancel));
        Assert.Equal(new[] { "DORBEDOR SmartRele programator nebyl nalezen" }, Ui.Messages);
      }
    }

    [Fact]
    public void SeveralProgrammersAreListedByNumberAndTheLastChoiceStays()
    {
      using (Ui Ui = new Ui())
      {
        // COM10 is attached before COM3, yet the list shows COM3 first, so ports are ordered by
        // number, not by text or attach order.
        Ui.Attach("COM10");
        Ui.Attach("COM3");
        Ui.Open();
        List<string> Listed = new List<string>();
        Action<Form> Choose = Dialog =>
        {
          PortForm Ports = Dialog as PortForm;
          // Message boxes, such as the production data report, are confirmed with OK.
          if (Ports == null) { Dialog.DialogResult = DialogResult.OK; return; }
          foreach (object Item in Ports.PortComboBox.Items) Listed.Add(Item.ToString());
          Listed.Add("[" + Ports.PortComboBox.SelectedItem + "]");
          Ports.PortComboBox.SelectedItem = "COM10";
          Ui.Get<Button>(Ports, "OkButton").PerformClick();
        };
        Ui.Run(() => Ui.Press(Keys.Control | Keys.I), Choose);
        Ui.Run(() => Ui.Press(Keys.Control | Keys.I), Choose);
        // The second listing preselects COM10, the port chosen the first time, and both reports
        // come from COM10.
        Assert.Equal(new[] { "COM3", "COM10", "[COM3]", "COM3", "COM10", "[COM10]" }, Listed);
        Assert.Equal(new[] { "SMARTRELE stand-in COM10", "SMARTRELE stand-in COM10" }, Ui.Messages);
      }
    }

    [Fact]
    public void WriteSendsTheChosenProgramWithTheValuesOfTheGrid()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Attach("COM3");
        Ui.Open();
        EditTests.Click(Ui, 2);
        EditTests.Type(Ui, 1, "7");
        bool PortFormShown = false;
        // With a single programmer PortForm must not open; the flag records whether it ever did.
        Ui.Run(() => Click(Ui, "WriteButton"), Dialog => { PortFormShown |= Dialog is PortForm; Ui.Reply(DialogResult.Cancel)(Dialog); });
        Assert.Equal(new[] { Written }, Ui.Messages);
        Assert.False(PortFormShown);
        // The expected dump holds the first program with row 2 clicked and row 1 set to 7, padded
        // with 15 zero bytes.
        Assert.Equal("01 01 00 00 00 32 02 00 07 03 FF 01 12 45 4E 44" + string.Concat(Enumerable.Repeat(" 00", 15)), Stored("COM3"));
      }
    }

    [Fact]
    public void ReadShowsTheProgramTheSmartReleHoldsAndAnEmptyOneIsAnError()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Attach("COM3");
        Ui.Open();
        // A freshly started device holds no program, so reading it fails with exactly one error
        // message.
        Ui.Run(() => Click(Ui, "ReadButton"), Ui.Reply(DialogResult.Cancel));
        Assert.StartsWith("Při čtení programu ze SmartRele došlo k chybě:", Ui.Messages[0]);
        Assert.Single(Ui.Messages);

        Ui.Combo.SelectedIndex = 1;
        EditTests.Type(Ui, 0, "10.-");
        Ui.Run(() => Click(Ui, "WriteButton"), Ui.Reply(DialogResult.OK));
        // Main is replaced by a new form, so what the read shows can only come from the SmartRele,
        // not from edits left in the old grid.
        Ui.Main.Dispose();
        Ui.Messages.Clear();

        Ui.Open();
        Ui.Run(() => Click(Ui, "ReadButton"), Ui.Reply(DialogResult.OK));
        Assert.Equal(new[] { Read }, Ui.Messages);
        Assert.Equal("Blikač", Ui.Combo.Text);
        Assert.Equal("10.-", Ui.Grid.Rows[0].Cells[1].Value);
        Assert.Equal("Ano", Ui.Grid.Rows[5].Cells[1].Value);
        // Reading the Blikač program leaves the first program's rows 2 to 5 at false, false, true,
        // false.
        Assert.Equal(new object[] { false, false, true, false }, new[] { 2, 3, 4, 5 }.Select(Row => Ui.Main.SimpleApps[0].Parameters[Row].Value));
      }
    }

    [Fact]
    public void ProductionDataAreShownAndCopied()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Attach("COM3");
        Ui.Open();
        Ui.Run(() => Ui.Press(Keys.Control | Keys.I), Ui.Reply(DialogResult.OK));
        Assert.Equal(new[] { "SMARTRELE stand-in COM3" }, Ui.Messages);
        Assert.Equal("SMARTRELE stand-in COM3", Clipboard.GetText());
      }
    }

    [Fact]
    public void EachJobOfASessionRunsItsOwnExchange()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Attach("COM3");
        Ui.Open();
        // Write, read and production data run back to back on one device, and each must still
        // report success.
        Ui.Run(() => Click(Ui, "WriteButton"), Ui.Reply(DialogResult.Cancel));
        Ui.Run(() => Click(Ui, "ReadButton"), Ui.Reply(DialogResult.Cancel));
        Ui.Run(() => Ui.Press(Keys.Control | Keys.I), Ui.Reply(DialogResult.Cancel));
        Assert.Equal(new[] { Written, Read, "SMARTRELE stand-in COM3" }, Ui.Messages);
      }
    }
  }
}
