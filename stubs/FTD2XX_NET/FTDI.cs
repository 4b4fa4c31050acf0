// Stand-in for FTDI's D2XX .NET wrapper (FTD2XX_NET.dll), which no registry serves: only the
// members PortForm calls. It reports one DORBEDOR programmer for each entry named COM<number>
// in the working directory (a stand-in SmartRele on a serial line, see stubs/SmartRele).
using System.IO;
using System.Text.RegularExpressions;

namespace FTD2XX_NET
{
  public class FTDI
  {
    public class FT_DEVICE_INFO_NODE
    {
    }

    private string[] Ports = new string[0];
    private string OpenPort = "";

    public void Rescan()
    {
      Ports = System.Array.FindAll(Directory.GetFileSystemEntries("."),
        Entry => Regex.IsMatch(Path.GetFileName(Entry), "^COM[0-9]+$"));
      for (int i = 0; i < Ports.Length; i++) Ports[i] = Path.GetFileName(Ports[i]);
    }

    public void GetDeviceList(FT_DEVICE_INFO_NODE[] DeviceList)
    {
      for (int i = 0; i < DeviceList.Length; i++)
        DeviceList[i] = i < Ports.Length ? new FT_DEVICE_INFO_NODE() : null;
    }

    public void OpenByIndex(uint Index)
    {
      OpenPort = Index < Ports.Length ? Ports[Index] : "";
    }

    public void GetDescription(out string Description)
    {
      Description = OpenPort.Length > 0 ? "DORBEDOR SmartRele programator" : "";
    }

    public void GetCOMPort(out string PortName)
    {
      PortName = OpenPort;
    }

    public void Close()
    {
      OpenPort = "";
    }
  }
}
