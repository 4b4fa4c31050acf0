/*
 * Opens the designer's serial port and talks to a SmartRele device, all inside the Shown handler
 * on the UI thread. It toggles RTS/DTR, sends a wake command and waits for a reply containing
 * "SMARTRELE", trying up to three times per attempt and offering Retry/Cancel on failure. Once
 * connected it runs the one task set by Init: read production info, read a SimpleApp back, or
 * write one, read it back, compare and reset. The read and write routines use a line protocol in
 * which each byte is two hex digits plus a newline, paced by fixed sleeps rather than by waiting
 * for replies. When the task loop ends the handler closes the port and the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace SmartReleEasyProg
{
  /// <summary>
  /// Chooses which routine CommForm_Shown runs after the connection is made.
  /// </summary>
  public enum SmartReleEasyProgTasks
  {
    Info,
    WriteSimple,
    ReadSimple
  }

  public partial class CommForm : Form
  {
    /// <summary>
    /// Application to be written; only the WriteSimple routine uses it.
    /// </summary>
    private SimpleApp App;
    /// <summary>
    /// Result of the ReadSimple routine. It is the matching instance from SimpleApps with its
    /// values overwritten, not a new object.
    /// </summary>
    public SimpleApp ReadApp;
    private SmartReleEasyProgTasks Task;
    /// <summary>
    /// Catalogue of known applications; the read routine looks up the device's application code
    /// here and uses the matching entry as its template.
    /// </summary>
    private List<SimpleApp> SimpleApps;

    public CommForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only stores the references. It must be called before the form is shown, because
    /// CommForm_Shown reads Task, App and SimpleApps.
    /// </summary>
    public void Init
    (List<SimpleApp> SimpleApps, SimpleApp App, SmartReleEasyProgTasks Task)
    {
      this.SimpleApps = SimpleApps;
      this.App = App;
      this.Task = Task;
    }

    /// <summary>
    /// Runs the whole exchange synchronously on the UI thread. The message loop is blocked during
    /// Thread.Sleep, so each label and progress change is followed by Update() to force a repaint.
    /// </summary>
    private void CommForm_Shown(object sender, EventArgs e)
    {
      MainLabel.Text = "Navazovnání komunikace";
      MainLabel.Update();

      DialogResult DlgResult;
      bool OpenedSerialPort = false;

      // Repeats the whole connection attempt for as long as the user answers Retry in the error
      // dialog.
      do
      {
        DlgResult = DialogResult.None;

        MainProgressBar.Value = 0;
        MainProgressBar.Update();

        try
        {
          // Counts failed handshakes, and -1 marks success. For example, three replies without
          // "SMARTRELE" leave Retry at 3, end the loop and reach the throw below.
          int Retry = 0;
          do
          {
            // resetovat a otevrit port
            if (!(serialPort.IsOpen))
            {
              // The port is opened only when closed, so on later retries the port that is already
              // open is reused.
              serialPort.Open();
              MainProgressBar.Value = 25;
              MainProgressBar.Update();
            }
            if (serialPort.IsOpen)
            {
              serialPort.RtsEnable = true;
              serialPort.DtrEnable = true;

              // Gives the device time after the RTS/DTR change, then discards buffered input so
              // the next read holds only the answer to the wake command.
              Thread.Sleep(500);

              serialPort.ReadExisting();

              serialPort.Write("DORBEDOR" + Environment.NewLine);

              MainProgressBar.Value = 50;
              MainProgressBar.Update();

              Thread.Sleep(250);

              // ocekavam ze SmartRele vyskoce
              string OKStr = serialPort.ReadExisting();

              MainProgressBar.Value = 75;
              MainProgressBar.Update();

              // overeni napaji
              // a udrzovani pripojeni
              if (OKStr.Contains("SMARTRELE"))
              {
                MainProgressBar.Value = 100;
                MainProgressBar.Update();
                OpenedSerialPort = true;
                Retry = -1;
              }
              else
              {
                Retry++;
                Thread.Sleep(500);
              }
            }
          } while ((Retry != -1) && (Retry < 3));
          // Turns a failed handshake into an exception so that the same Retry/Cancel dialog
          // handles it as well as port errors.
          if (Retry != -1) throw new Exception("Chybná odezva");
        }
        catch (Exception Ex)
        {
          // Retry repeats the outer loop. Cancel leaves OpenedSerialPort false, so the task loop
          // runs no routine and the form closes.
          DlgResult = MessageBox.Show
          ("Při navazování komunikace došlo k chybě:" + Environment.NewLine + Ex.Message +
            Environment.NewLine + Environment.NewLine +
            "Zkontrolujte prosím, že je: " + Environment.NewLine +
            "Vybrán správný komunikační port" + Environment.NewLine +
            "Programátor správně připojený ke SmartRele" + Environment.NewLine +
            "Ke SmartRele připojeno správné napájecí napětí" + Environment.NewLine +
            "Nejsou vstupy SmartRele aktivovány" + Environment.NewLine +
            Environment.NewLine + "V připadě opakování chyby:" + Environment.NewLine +
            "Odpojte a znovu připojte programátor" + Environment.NewLine +
            "Vypněte a zapněte SmartRele", "Chyba komunikace",
            MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
        }
      } while (DlgResult == DialogResult.Retry);

      MainProgressBar.Value = 0;
      MainProgressBar.Update();

      // rutiny
      do
      {
        // DlgResult is reset each pass, so only a catch block below can set Retry and repeat the
        // chosen routine.
        DlgResult = DialogResult.None;
        MainProgressBar.Value = 0;
        MainProgressBar.Update();

        // Without a confirmed handshake no routine runs, and the loop exits at once because
        // DlgResult stays None.
        if (OpenedSerialPort)
        {
          // rutina inforamce
          if (Task == SmartReleEasyProgTasks.Info)
          {
            try
            {
              MainLabel.Text = "Čtení výrobních dat";
              MainLabel.Update();

              // The reply is read after a fixed 250 ms, trimmed and stripped of newlines, then
              // both shown and copied to the clipboard.
              serialPort.Write("NFO" + Environment.NewLine);

              MainProgressBar.Value = 50;
              MainProgressBar.Update();

              Thread.Sleep(250);

              string ReadString = serialPort.ReadExisting()
                .Trim().Replace(Environment.NewLine, "");

              MainProgressBar.Value = 100;
              MainProgressBar.Update();

              MessageBox.Show(ReadString);
              Clipboard.SetText(ReadString);
            }
            catch (Exception Ex)
            {
              DlgResult = MessageBox.Show
              ("Při výrobních dat SmartRele došlo k chybě:" + Environment.NewLine
                + Ex.Message, "Chyba při čtení",
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
            }
          }
          // rutina cteni
          else if (Task == SmartReleEasyProgTasks.ReadSimple)
          {
            try
            {
              MainLabel.Text = "Čtení";
              MainLabel.Update();

              // ReadSimpleAppFromSmartRele throws on a malformed or unknown reply, so a null check
              // is the only other outcome handled here.
              ReadApp = ReadSimpleAppFromSmartRele();

              if (ReadApp != null)
                DialogResult = DialogResult.OK;
              else
                DialogResult = DialogResult.None;
            }
            catch (Exception Ex)
            {
              DlgResult = MessageBox.Show
              ("Při čtení programu ze SmartRele došlo k chybě:" +
                Environment.NewLine + Ex.Message, "Chyba při čtení",
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
            }
            // DlgResult stays None only when no exception was caught, so the success message
            // follows exactly the error-free path.
            if (DlgResult == DialogResult.None)
              MessageBox.Show("Program byl úspěšně načten ze SmartRele", "Informace",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          // rutina zapisu
          else if (Task == SmartReleEasyProgTasks.WriteSimple)
          {
            try
            {
              // zapis programu do SmartRele
              MainLabel.Text = "Zápis";
              MainLabel.Update();

              // The write is followed by a read-back and a comparison. A mismatch throws, so the
              // catch below offers Retry as it does for transport errors.
              WriteSimpleAppToSmartRele(App);

              // cteni programu ze SmartRele
              MainLabel.Text = "Čtení";
              MainLabel.Update();

              SimpleApp RecApp = ReadSimpleAppFromSmartRele();

              // verifikace programu v SmartRele
              MainLabel.Text = "Verifikace";
              MainLabel.Update();

              if (!CompareSmartReleSimpleApps(App, RecApp))
                throw new Exception("Neúspěšná verifikace");

              // restart SmartRele
              MainLabel.Text = "Restart";
              MainLabel.Update();

              // RESET is sent only after a successful verification. The one-second pause comes
              // before the port is closed.
              serialPort.Write("RESET" + Environment.NewLine);
              Thread.Sleep(1000);
            }
            catch (Exception Ex)
            {
              DlgResult = MessageBox.Show
              ("Při zápisu programu do SmartRele došlo k chybě:" +
                Environment.NewLine + Ex.Message, "Chyba při zápisu",
                MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);

              // After an error EXIT is sent and the pending input is drained, so that a retry
              // starts from an empty buffer.
              serialPort.Write("EXIT" + Environment.NewLine);
              Thread.Sleep(100);
              serialPort.ReadExisting();
            }
            if (DlgResult == DialogResult.None)
              MessageBox.Show("Zvolený program byl úspěšně zapsán do SmartRele", "Informace",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      } while (DlgResult == DialogResult.Retry);

      // Reached after either loop ends; the port is closed before the form closes itself.
      serialPort.Close();
      this.Close();
    }

    /// <summary>
    /// Returns true when both have the same Code and every parameter of AppA has some parameter in
    /// AppB with equal Code and Value. Order does not matter, and parameters present only in AppB
    /// are not checked.
    /// </summary>
    private bool CompareSmartReleSimpleApps(SimpleApp AppA, SimpleApp AppB)
    {
      if (AppA.Code != AppB.Code) return false;
      bool Miss;
      foreach (SimpleAppParameter Par1 in AppA.Parameters)
      {
        Miss = true;
        foreach (SimpleAppParameter Par2 in AppB.Parameters)
          if (Par1.Code == Par2.Code && Par1.Value == Par2.Value) Miss = false;
        if (Miss) return false;
      }
      return true;
    }

    /// <summary>
    /// Streams WRSIMPLE, the app code, each parameter, the bytes of "END" and then "00" padding.
    /// Counter tracks the data lines so that the padding brings the total up to 32. ProgressStep
    /// divides the bar into 32 parts; with Maximum 100 it is 3.
    /// </summary>
    private bool WriteSimpleAppToSmartRele(SimpleApp App)
    {
      string FullCommand = "";

      int ProgressStep = MainProgressBar.Maximum / 32;
      int Counter = 2;
      MainProgressBar.Value = 0;
      MainProgressBar.Update();

      FullCommand += "WRSIMPLE" + Environment.NewLine;
      serialPort.Write("WRSIMPLE" + Environment.NewLine);
      MainProgressBar.Value += ProgressStep;
      Thread.Sleep(100);

      // SetPos and SetNeg make only the first true parameter of the 101–110 and 91–100 ranges
      // count. InputBits packs the positive index into bits 4–6, code 111 into bit 7, codes
      // 112/113 into bit 3 and the negative index into the low bits.
      bool SetPos = false;
      bool SetNeg = false;
      byte InputBits = 0;
      bool SendInputBits = false;

      string Command = "";

      Command = App.Code.ToString("X2") + Environment.NewLine;
      serialPort.Write(Command);
      FullCommand += Command;
      Thread.Sleep(100);
      MainProgressBar.Value += ProgressStep;

      foreach (SimpleAppParameter Par in App.Parameters)
      {
        // Parameters with codes up to 90 are announced by their own hex code before their value.
        // Higher codes are never sent themselves and only feed InputBits.
        if (Par.Code <= 90)
        {
          Command = Par.Code.ToString("X2") + Environment.NewLine;
          serialPort.Write(Command);
          FullCommand += Command;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;
        }

        if (Par.Value is bool)
        {
          if (Par.Code > 90)
          {
            if (Par.Code > 110)
            {
              if ((bool)(Par.Value))
              {
                InputBits |= (byte)(Par.Code == 111 ? 0x80 : 0);
                InputBits |= (byte)(Par.Code == 112 ? 0x08 : 0);
                InputBits |= (byte)(Par.Code == 113 ? 0x08 : 0);
              }
              if (Par.Code == 112 || Par.Code == 113)
              {
                // For 112/113 the byte is queued here only when the app has no parameter in
                // 102–109; otherwise the positive-input branch sets SendInputBits.
                if (App.Parameters.FirstOrDefault(x => { return x.Code > 100 && x.Code < 110; }) == null)
                  SendInputBits = true;
              }
            }
            else if (Par.Code > 100)
            {
              if ((bool)(Par.Value) && !SetPos)
              {
                // Places the positive input number in the high nibble, for example code 103
                // becomes 0x30.
                InputBits |= (byte)((Par.Code - 100) << 4);
                SetPos = true;
                SendInputBits = true;
              }
            }
            else
            {
              if ((bool)(Par.Value) && !SetNeg)
              {
                // Places the negative input number in the low bits, for example code 92 becomes
                // 0x02, so with 103 the byte is 0x32.
                InputBits |= (byte)((Par.Code - 90));
                SetNeg = true;
              }
            }
          }
          else
          {
            // A boolean parameter with code 90 or below is sent as one byte, FF for true and 00
            // for false.
            Command = ((bool)(Par.Value) ? "FF" : "00") + Environment.NewLine;
            serialPort.Write(Command);
            FullCommand += Command;
            Thread.Sleep(100);
            MainProgressBar.Value += ProgressStep;
            Counter++;
          }
        }
        else if (Par.Value is Int16 || Par.Value is Int32 || (Par.ValueMax <= 32767 && Par.ValueMax >= 254))
        {
          // Int32 and string values are turned into Int16 first, and Int16.Parse throws outside
          // −32768..32767. X4 then gives two bytes sent high first, for example 1000 becomes
          // "03E8", sent as 03 then E8.
          if (Par.Value is Int32) Par.Value = Int16.Parse(((Int32)(Par.Value)).ToString());
          if (Par.Value is string) Par.Value = Int16.Parse(((string)Par.Value));

          Command = ((Int16)Par.Value).ToString("X4");
          serialPort.Write(Command.Substring(0, 2) + Environment.NewLine);
          FullCommand += Command + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;

          serialPort.Write(Command.Substring(2, 2) + Environment.NewLine);
          FullCommand += Command + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;
        }
        else if (Par.Value is Int64 || Par.ValueMax == 999999)
        {
          // Sends four bytes high first, for example 999999 gives "000F423F", sent as 00, 0F, 42,
          // 3F.
          Command = ((Int64)Par.Value).ToString("X8");
          serialPort.Write(Command.Substring(0, 2) + Environment.NewLine);
          FullCommand += Command.Substring(0, 2) + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;

          serialPort.Write(Command.Substring(2, 2) + Environment.NewLine);
          FullCommand += Command.Substring(2, 2) + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;

          serialPort.Write(Command.Substring(4, 2) + Environment.NewLine);
          FullCommand += Command.Substring(4, 2) + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;

          serialPort.Write(Command.Substring(6, 2) + Environment.NewLine);
          FullCommand += Command.Substring(6, 2) + Environment.NewLine;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;
          Counter++;
        }
        else if (Par.Value is string)
        {
          // Each character is cast to a byte and sent as hex, and a "00" line ends the string.
          Command = (string)Par.Value;
          foreach (char ch in Command)
          {
            serialPort.Write(((byte)ch).ToString("X2") + Environment.NewLine);
            FullCommand += ((byte)ch).ToString("X2") + Environment.NewLine;
            Thread.Sleep(100);
            MainProgressBar.Value += ProgressStep;
            Counter++;
          }
          serialPort.Write("00" + Environment.NewLine);
          FullCommand += "00" + Environment.NewLine;
        }
        else
        {
          throw new Exception("Chybný typ hodnoty parametru " + Par.Name);
        }

        // The packed input byte follows the triggering parameter as "01" plus the byte, and the
        // flag is cleared so it goes out once per trigger.
        if (SendInputBits)
        {
          Command = "01" + Environment.NewLine;
          serialPort.Write(Command);
          FullCommand += Command;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;


          Counter++;

          Command = InputBits.ToString("X2") + Environment.NewLine;
          serialPort.Write(Command);
          FullCommand += Command;
          Thread.Sleep(100);
          MainProgressBar.Value += ProgressStep;

          Counter++;

          SendInputBits = false;

        }

        // After each parameter the device's reply is checked, and "ERROR" anywhere in it aborts
        // the write and names that parameter.
        Thread.Sleep(100);
        Command = serialPort.ReadExisting();
        if (Command.Contains("ERROR"))
          throw new Exception("Nepodařilo se odeslat parametr \"" + Par.Name + "\"");

        MainProgressBar.Update();
      }

      // Sends the ASCII codes of E, N and D (45, 4E, 44) as the end marker.
      serialPort.Write(((byte)'E').ToString("X2") + Environment.NewLine);
      Thread.Sleep(100);
      MainProgressBar.Value += ProgressStep;
      serialPort.Write(((byte)'N').ToString("X2") + Environment.NewLine);
      Thread.Sleep(100);

      MainProgressBar.Value += ProgressStep;
      serialPort.Write(((byte)'D').ToString("X2") + Environment.NewLine);
      MainProgressBar.Value += ProgressStep;

      MainProgressBar.Update();
      Thread.Sleep(100);

      // Counts the three marker lines, then pads. For example, an app with one Int16 parameter of
      // code 5 reaches Counter 2+1+2=5, then 8, so 24 "00" lines follow.
      Counter += 3;
      for (; Counter < 32; Counter++)
      {
        serialPort.Write("00" + Environment.NewLine);
        MainProgressBar.Value += ProgressStep;
        MainProgressBar.Update();
        Thread.Sleep(100);
      }
      // The final reply is read only to empty the buffer.
      Command = serialPort.ReadExisting();

      MainProgressBar.Value = 100;
      MainProgressBar.Update();
      Thread.Sleep(250);

      return false;
    }

    /// <summary>
    /// Sends RDSIMPLE twice and discards the first reply, then splits the second on CR/LF. The
    /// first token is the app code, and the rest is decoded in the catalogue entry's parameter
    /// order, mirroring the layout the writer uses.
    /// </summary>
    private SimpleApp ReadSimpleAppFromSmartRele()
    {
      SimpleApp App = new SimpleApp();

      MainProgressBar.Value = 0;
      MainProgressBar.Update();

      // vycisteni serialPort
      serialPort.Write("RDSIMPLE" + Environment.NewLine);
      Thread.Sleep(500);
      serialPort.ReadExisting();

      Thread.Sleep(100);

      // poslat prikaz
      serialPort.Write("RDSIMPLE" + Environment.NewLine);
      MainProgressBar.Value = 33;
      Thread.Sleep(500);

      string ReadString = serialPort.ReadExisting();
      MainProgressBar.Value = 66;

      string[] SplitString = ReadString.Split
        (Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

      // An empty reply leaves no tokens, so indexing throws here, and the caller reports it as a
      // read error.
      App.Code = byte.Parse(SplitString[0], System.Globalization.NumberStyles.HexNumber);

      bool Known = false;

      foreach (SimpleApp SApp in SimpleApps)
      {
        if (SApp.Code == App.Code)
        {
          Known = true;
          App = SApp;
          break;
        }
      }

      // Only applications present in SimpleApps can be decoded, because the layout comes from the
      // catalogue entry.
      if (!Known) throw new Exception("Neznámá aplikace");

      // Position indexes the next unread token. The input byte is read once, on the first
      // input-related parameter: Position++ skips the "01" marker, the byte is parsed, and
      // Position moves past it.
      int Position = 1;
      int InputBitsPosition = -1;
      byte InputBits = 0;

      foreach (SimpleAppParameter Par in App.Parameters)
      {
        if (Par.Code == 111)
        {
          if (InputBitsPosition < 0)
          {
            Position++;
            InputBitsPosition = Position;
            InputBits = byte.Parse(SplitString[InputBitsPosition], System.Globalization.NumberStyles.HexNumber);
            Position++;
          }
          // Code 111 comes from bit 7.
          Par.Value = (InputBits & 0x80) > 0;
        }
        else if (Par.Code == 112 || Par.Code == 113)
        {
          if (InputBitsPosition < 0)
          {
            Position++;
            InputBitsPosition = Position;
            InputBits = byte.Parse(SplitString[InputBitsPosition], System.Globalization.NumberStyles.HexNumber);
            Position++;
          }
          // Codes 112 and 113 both read bit 3, so they always get the same value.
          Par.Value = (InputBits & 0x08) > 0;
        }
        else if (Par.Code > 100 && Par.Code <= 109)
        {
          if (InputBitsPosition < 0)
          {
            Position++;
            InputBitsPosition = Position;
            InputBits = byte.Parse(SplitString[InputBitsPosition], System.Globalization.NumberStyles.HexNumber);
            Position++;
          }
          // Bits 4–6 give the selected positive input, for example 0x32 gives 3, so only parameter
          // 103 becomes true.
          byte Input = (byte)(100 + ((InputBits >> 4) & 0x07));
          Par.Value = (Input == Par.Code);
        }
        else if (Par.Code > 90 && Par.Code < 100)
        {
          if (InputBitsPosition < 0)
          {
            Position++;
            InputBitsPosition = Position;
            InputBits = byte.Parse(SplitString[InputBitsPosition], System.Globalization.NumberStyles.HexNumber);
            Position++;
          }
          // The low three bits give the negative input, for example 0x32 gives 92.
          byte Input = (byte)(90 + (InputBits & 0x07));
          Par.Value = (Input == Par.Code);
        }
        else
        {
          // Other parameters must appear in order as their own hex code. The catalogue entry's
          // current Value type decides how many following tokens are read.
          if (Par.Code.ToString("X2") == SplitString[Position])
          {
            Position++;
            if (Par.Value is bool)
            {
              if (SplitString[Position] == "00") Par.Value = false;
              else if (SplitString[Position] == "FF") Par.Value = true;
              else throw new Exception("Nesprávná hodnota parametru");

              Position++;
            }
            else if (Par.Value is Int16)
            {
              // The two tokens are concatenated and parsed as one hex number, for example "03" and
              // "E8" give 1000.
              Par.Value = Int16.Parse(SplitString[Position++] + SplitString[Position++], System.Globalization.NumberStyles.HexNumber);
            }
            else if (Par.Value is Int64)
            {
              Par.Value = Int64.Parse(SplitString[Position++] + SplitString[Position++] +
                SplitString[Position++] + SplitString[Position++], System.Globalization.NumberStyles.HexNumber);
            }
            else if (Par.Value is string)
            {
              Par.Value = "";
              // Characters are collected until the "00" terminator, which is then skipped.
              while (SplitString[Position] != "00")
              {
                Par.Value = ((string)Par.Value) +
                  ((char)byte.Parse(SplitString[Position], System.Globalization.NumberStyles.HexNumber)).ToString();
                Position++;
              }
              Position++;
            }
          }
          else throw new Exception("Nesprávné pořádí parametru");
        }
      }

      MainProgressBar.Value = 100;

      // Returns the catalogue instance itself, now holding the values read from the device.
      return App;
    }
  }
}
