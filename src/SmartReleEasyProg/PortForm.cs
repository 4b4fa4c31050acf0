/*
 * Lets the user choose the serial port of an FTDI-based programmer and writes the choice into the
 * SerialPort object passed to the constructor. When the form is shown, it asks the FTDI driver for
 * each device's COM port name. With no ports it offers Retry or Cancel; with exactly one it takes
 * that port and closes with OK without showing a choice. With several it lists them in numeric
 * order and preselects the port already set, if it is in the list. The form's result is Cancel
 * unless a port was assigned.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using FTD2XX_NET;

namespace SmartReleEasyProg
{
  public partial class PortForm : Form
  {
    private SerialPort serialPort;

    public static string[] GetComPortsList()
    {
      List<string> Ports = new List<string>();
      // Any exception ends the scan, and the ports found up to that point are returned.
      try
      {
        FTDI ftd2xx = new FTDI();
        ftd2xx.Rescan();
        // The node array has a fixed size of 8, so at most eight devices are examined.
        FTDI.FT_DEVICE_INFO_NODE[] MyFTD2XXDevices = new FTDI.FT_DEVICE_INFO_NODE[8];
        ftd2xx.GetDeviceList(MyFTD2XXDevices);

        string PortName;
        string NameString;
        int Attempts = 0;
        for (int i = 0; i < MyFTD2XXDevices.Length; i++)
        {
          if (MyFTD2XXDevices[i] != null)
          {
            Attempts = 0;
            PortName = "";
            // Each device is reopened until the driver reports a port name, with 500 tries 10 ms
            // apart, which is roughly five seconds per device at most.
            while (PortName.Length == 0 && Attempts < 500)
            {
              Attempts++;
              Thread.Sleep(10);
              ftd2xx.OpenByIndex((uint)i);
              ftd2xx.GetDescription(out NameString);
              ftd2xx.GetCOMPort(out PortName);
              ftd2xx.Close();
            }

            // Names of three characters or fewer are skipped, so a bare "COM" with no number is
            // never listed.
            if (PortName.Length > 3) Ports.Add(PortName);
          }
        }
      }
      catch (System.Exception) { }

      return Ports.ToArray();
    }

    public PortForm(SerialPort serialPort)
    {
      InitializeComponent();
      this.serialPort = serialPort;
      // Closing the form any way other than through an assignment below reports Cancel to the
      // caller.
      this.DialogResult = DialogResult.Cancel;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
      serialPort.PortName = PortComboBox.SelectedItem.ToString();
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void PortForm_Shown(object sender, EventArgs e)
    {
      string[] SerialPorts = PortForm.GetComPortsList();
      if (SerialPorts.Length == 0)
      {
        if
        (
          MessageBox.Show
          (
            "DORBEDOR SmartRele programator nebyl nalezen",
            "SmartReleEasyProg", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning
          ) != System.Windows.Forms.DialogResult.Cancel
        ) PortForm_Shown(sender, e);
        else Close();
        // Retry calls this handler again recursively. Cancel closes the form with its Cancel
        // result.
        PortComboBox.SelectedItem = "";
        return;
      }
      else if (SerialPorts.Length == 1)
      {
        serialPort.PortName = SerialPorts[0];
        this.DialogResult = DialogResult.OK;
        this.Close();
        return;
      }

      for (int i = 0; i < SerialPorts.Length; i++)
        SerialPorts[i] = (SerialPorts[i].Length < 5 ? SerialPorts[i] : SerialPorts[i].Substring(0, 5));
      PortComboBox.Items.Clear();
      // Sorting by number puts COM9 before COM10, where a plain string sort would not.
      Array.Sort(SerialPorts, new OrderNumeric());
      foreach (string PortName in SerialPorts) PortComboBox.Items.Add(PortName);

      if (PortComboBox.Items.Contains(serialPort.PortName))
      {
        PortComboBox.SelectedItem = serialPort.PortName;
        return;
      }
      PortComboBox.SelectedIndex = 0;
    }
  }

  class OrderNumeric : IComparer<string>
  {
    public int Compare(string strA, string strB)
    {
      // Every name must be a three-character prefix followed by an integer, for example "COM12"
      // gives 12. Otherwise Int32.Parse throws.
      int numA = Int32.Parse(strA.Substring(3));
      int numB = Int32.Parse(strB.Substring(3));

      return numA.CompareTo(numB);
    }
  }
}
