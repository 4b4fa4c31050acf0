/*
 * Checks what MainForm shows on start and when another program is chosen. It also checks that a
 * missing simpleapps.xml ends the program with an error, and that the program list survives a save
 * and load with its values, types and ranges intact. Each test runs in a fresh Ui folder that
 * holds a copy of simpleapps.xml, unless WithData is false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SmartReleEasyProg.Tests
{
  public class MainFormTests
  {
    [Fact]
    public void StartListsTheProgramsAndShowsTheFirst()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        Assert.Equal(new object[] { "Zpožděné sepnutí", "Blikač", "Schodišťový automat" }, ToArray(Ui.Combo.Items));
        Assert.Equal("Zpoždění sepnutí [s]", Ui.Grid.Rows[0].Cells[0].Value);
        // Times are shown with a decimal comma and one decimal place.
        Assert.Equal("5,0", Ui.Grid.Rows[0].Cells[1].Value);
        Assert.Equal("DORBEDOR SmartReleEasyProg 1.0.0", Ui.Main.Text);
        Assert.NotNull(Ui.Get<PictureBox>(Ui.Main, "pictureBox1").Image);
        Assert.Empty(Ui.Messages);
      }
    }

    [Fact]
    public void MissingProgramListGivesAnErrorAndExits()
    {
      using (Ui Ui = new Ui(WithData: false))
      {
        Ui.Open();
        Application.DoEvents(); // takes the quit that Application.Exit posted
        Assert.Contains("simpleapps.xml", Ui.Messages[0]);
        // Once the quit is processed, the main form is no longer visible.
        Assert.False(Ui.Main.Visible);
      }
    }

    [Fact]
    public void ChoosingAProgramShowsItsParameters()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        Ui.Combo.SelectedIndex = 2;
        // The grid holds only the four rows of the third program.
        Assert.Equal(4, Ui.Grid.Rows.Count);
        Assert.Equal("Doba svitu [s]", Ui.Grid.Rows[0].Cells[0].Value);
        Assert.Equal("120,0", Ui.Grid.Rows[0].Cells[1].Value);
        Assert.Equal("200", Ui.Grid.Rows[1].Cells[1].Value.ToString());
        Assert.Equal("Ano", Ui.Grid.Rows[3].Cells[1].Value);
      }
    }

    [Fact]
    public void SerializedListLoadsAgainAlike()
    {
      using (Ui Ui = new Ui())
      {
        // This MainForm is not Ui.Main, so it is disposed here; the Ui only supplies the working
        // folder with simpleapps.xml.
        MainForm Main = new MainForm();
        List<SimpleApp> Apps = Main.DeserializeFromXML("simpleapps.xml");
        Apps[1].Parameters[0].Value = "10.-";
        Apps[0].Parameters[1].Value = (short)9;
        // The second load sees the changes only if SerializeToXML wrote them to simpleapps.xml in
        // that folder.
        MainForm.SerializeToXML(Apps);
        List<SimpleApp> Loaded = Main.DeserializeFromXML("simpleapps.xml");
        // Each program is compared by its text plus, for each parameter, its text, value type,
        // min, max and range flag, so a short must come back as a short and a pattern as a string.
        Assert.Equal(Apps.Select(App => App.ToString() + string.Join(";", App.Parameters.Select(Par => Par + Par.Value.GetType().Name + Par.ValueMin + Par.ValueMax + Par.ValueMinMaxSet))),
          Loaded.Select(App => App.ToString() + string.Join(";", App.Parameters.Select(Par => Par + Par.Value.GetType().Name + Par.ValueMin + Par.ValueMax + Par.ValueMinMaxSet))));
        Main.Dispose();
      }
    }

    private static object[] ToArray(ComboBox.ObjectCollection Items)
    {
      // Assert.Equal needs an array, so the combo's items are copied into one.
      object[] Array = new object[Items.Count];
      Items.CopyTo(Array, 0);
      return Array;
    }
  }
}
