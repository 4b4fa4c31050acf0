/*
 * Checks how the value column of MainForm's grid takes user edits: clicks toggle yes/no rows and
 * keep groups of options exclusive, typed numbers and times are parsed and range-checked, and
 * refused input leaves the stored parameter unchanged. Type and Click act like a user by driving
 * the grid's own edit and mouse handlers, and DeviceTests uses them as well.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SmartReleEasyProg.Tests
{
  public class EditTests
  {
    // Types Text into the value cell of Row as a user would: the cell in edit mode, then committed.
    internal static void Type(Ui Ui, int Row, string Text)
    {
      // BeginEdit(true) selects the old text, the editing control gets the new text, and EndEdit
      // commits it so the grid's validation runs.
      Ui.Grid.CurrentCell = Ui.Grid.Rows[Row].Cells["ValueColumn"];
      Ui.Grid.BeginEdit(true);
      Ui.Grid.EditingControl.Text = Text;
      Ui.Grid.EndEdit();
    }

    // Clicks the value cell of Row with the left mouse button.
    internal static void Click(Ui Ui, int Row)
    {
      MouseEventArgs Mouse = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
      // The grid's protected mouse handlers are called through reflection with column 1, the value
      // column, and a point inside the cell; mouse down followed by mouse up is what a click
      // raises.
      typeof(DataGridView).GetMethod("OnCellMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
        .Invoke(Ui.Grid, new object[] { new DataGridViewCellMouseEventArgs(1, Row, 5, 5, Mouse) });
      typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Ui.Grid, new object[] { Mouse });
    }

    private static object Value(Ui Ui, int Row)
    {
      // Reads the model value of the selected program, not the text the cell shows.
      return Ui.Main.SimpleApps[Ui.Combo.SelectedIndex].Parameters[Row].Value;
    }

    [Fact]
    public void ClickTogglesYesNoAndOneOfAGroupClearsTheOthers()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        Click(Ui, 2);
        Assert.Equal("Ano", Ui.Grid.Rows[2].Cells[1].Value);
        Assert.Equal(true, Value(Ui, 2));
        Click(Ui, 2);
        Assert.Equal(false, Value(Ui, 2));

        Click(Ui, 3); // ZCO: OLC is cleared
        Assert.Equal(new object[] { true, false, false }, new[] { Value(Ui, 3), Value(Ui, 4), Value(Ui, 5) });
        Click(Ui, 8); // Vstup C: Vstup A is cleared
        Assert.Equal(new object[] { false, false, true, false }, new[] { Value(Ui, 6), Value(Ui, 7), Value(Ui, 8), Value(Ui, 9) });
        Click(Ui, 8); // the chosen one stays chosen
        Assert.Equal(true, Value(Ui, 8));
      }
    }

    [Fact]
    public void TypedNumberIsTakenWithinRangeAndRefusedOutsideOrNotANumber()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        Type(Ui, 1, "7");
        Assert.Equal((short)7, Value(Ui, 1));
        // 5000 is outside the allowed range, so both the parameter and the cell's text stay at 7.
        Type(Ui, 1, "5000");
        Assert.Equal((short)7, Value(Ui, 1));
        Assert.Equal("7", Ui.Grid.Rows[1].Cells[1].Value.ToString());
        Type(Ui, 1, "abc");
        Assert.Equal((short)7, Value(Ui, 1));
        Type(Ui, 1, "8");
        Assert.Equal((short)8, Value(Ui, 1));
        // Refused input must not close or hide the main form.
        Assert.True(Ui.Main.Visible);
      }
    }

    [Fact]
    public void TypedTimeTakesACommaAndPatternRefusesALetter()
    {
      using (Ui Ui = new Ui())
      {
        Ui.Open();
        Ui.Combo.SelectedIndex = 1;
        Type(Ui, 1, "12,5");
        // Times are stored in tenths of a second as a long: 12,5 becomes 125 and 12 becomes 120.
        Assert.Equal(125L, Value(Ui, 1));
        Type(Ui, 1, "12");
        Assert.Equal(120L, Value(Ui, 1));
        Type(Ui, 1, "x");
        Assert.Equal(120L, Value(Ui, 1));
        Type(Ui, 1, "13");
        Assert.Equal(130L, Value(Ui, 1));
        Type(Ui, 0, "1-x");
        // The letter is refused, and the pattern reads 1-0. afterwards.
        Assert.Equal("1-0.", Value(Ui, 0));
        Type(Ui, 0, "10.-");
        Assert.Equal("10.-", Value(Ui, 0));
      }
    }
  }
}
