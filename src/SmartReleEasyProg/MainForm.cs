/*
 * Hosts the main window where the user picks one of the programs loaded from simpleapps.xml, edits
 * its parameters in a two-column grid, and sends the program to or reads it from the device
 * through a CommForm. On load the list is deserialized into SimpleApps and the combo box is
 * filled. Each selection rebuilds the grid from SimpleApps[SelectedSimpleAppIndex], adding rows in
 * parameter order, and the cell handlers write edits back into the model by row index. Bool
 * parameters are toggled by clicking and coloured green or red. Codes 101–109 and codes 91–99 each
 * form a group in which only one parameter may be on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SmartReleEasyProg
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// commForm is created here so that the first read, write or info action has a serial port
        /// name to copy into the next CommForm.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            commForm = new CommForm();
            commForm.MainLabel.Text = "Navazovnání komunikace";
        }

        //Zaseknutí - zablokuje scroll kolečka, kdyz je combobox root kurzoru/focusu
        private void EatMouseWheel(object sender, MouseEventArgs e)
        {
            // Marking the wheel event handled stops the combo box from switching the selected
            // program when the wheel turns over it. Other event argument types are left alone.
            HandledMouseEventArgs hme = e as HandledMouseEventArgs;
            if (hme != null)
                hme.Handled = true;
        }

        //Load - Vstupní metoda MainForm
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Routes wheel events on the combo box to EatMouseWheel, so scrolling never changes
            // the chosen program.
            ProgramComboBox.MouseWheel += new MouseEventHandler(EatMouseWheel);
            // A missing or unreadable file shows the exception message and calls Application.Exit.
            // Otherwise SimpleApps stays the empty list created with the form.
            try
            {
                //Deserializace
                SimpleApps = DeserializeFromXML("simpleapps.xml");

            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

            // An empty list is reported as a damaged file, because later steps index
            // SimpleApps[SelectedSimpleAppIndex].
            if (SimpleApps.Count == 0)
            {
                MessageBox.Show("Soubor simpleapps.xml je poškozený", "Chyba", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Application.Exit();
            }

            //Naplnění ComboBox programy
            foreach (SimpleApp simpleApp in SimpleApps)
            {
                ProgramComboBox.Items.Add(simpleApp.Name);
            }

            // Setting index 0 raises ProgramComboBox_SelectedIndexChanged, which fills the grid
            // with the first program.
            if (ProgramComboBox.Items.Count > 0)
                ProgramComboBox.SelectedIndex = 0;

            // Appends the product version to the title set in the designer. The device picture is
            // the first ImageList entry.
            Text += " " + Application.ProductVersion;
            pictureBox1.Image = imageList1.Images[0];
        }

        //NO TOUCH, JUST WORKS
        //Xmlserializátor do XML souboru, napsané univerzálně pro list uživatelských programů
        public static void SerializeToXML(List<SimpleApp> SimpleApps)
        {
            // Writes the whole list to simpleapps.xml relative to the current working directory,
            // replacing its content. This is the same file MainForm_Load reads.
            XmlSerializer serializer = new XmlSerializer(typeof(List<SimpleApp>));
            TextWriter textWriter = new StreamWriter("simpleapps.xml");
            serializer.Serialize(textWriter, SimpleApps);
            textWriter.Close();
        }

        //NO TOUCH, JUST WORKS
        //Xmldeserializátor, napsané univerzálně
        public List<SimpleApp> DeserializeFromXML(string filepath)
        {
            // Reads a List<SimpleApp> from filepath. A missing file or XML that does not match
            // throws to the caller, and MainForm_Load catches it.
            XmlSerializer deserializer = new XmlSerializer(typeof(List<SimpleApp>));
            TextReader textReader = new StreamReader(filepath);
            var x = (List<SimpleApp>) deserializer.Deserialize(textReader);
            textReader.Close();
            return x;
        }

        //Změna hodnoty v gridu (programu)
        private void ParamsDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after a value cell changes, whether the user edited it or code set Value. The
            // cell text is checked against the type of the stored parameter. It is then either
            // saved into SimpleApps or replaced by the old value with a beep.
            try
            {
                // Header changes arrive with RowIndex -1 and are ignored.
                if (e.RowIndex < ParamsDataGridView.Rows.Count && e.RowIndex > -1)
                {
                    // Clears the row highlight and, when no cell is being edited, the current
                    // cell, so the grid shows no selection after a change.
                    ParamsDataGridView.Rows[e.RowIndex].Selected = false;
                    if (!ParamsDataGridView.IsCurrentCellInEditMode) ParamsDataGridView.CurrentCell = null;
                    object readvalue = ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value;
                    // The row index is used directly as the parameter index. This relies on
                    // SimpleAppToDataGrid adding one row per parameter in list order.
                    SimpleAppParameter parameter = SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex];
                    object param = parameter.Value;

                    // Bool rows hold "Ano" or "Ne". Any other text, including null, stores false.
                    if (param is bool)
                    {
                        if ((string)readvalue == "Ano")
                        {
                            SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex].Value = true;
                        }
                        else
                        {
                            SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex].Value = false;
                        }
                    }
                    else if (param is short || param is int || (parameter.ValueMax > 255 && parameter.ValueMax < 32768) || parameter.ValueMax == 254)
                    {
                        // Handles short or int values, and also any parameter whose ValueMax is
                        // 254 or between 256 and 32767, whatever its stored type.
                        short value;

                        // Text that is not a valid Int16, or a value that is not a string, beeps
                        // and restores the stored value.
                        if (readvalue is string && Int16.TryParse((string)readvalue, out value))
                        {
                            // Without ValueMinMaxSet the range is 0..32767. With it, the limits
                            // are cast to short. For example, ValueMin 1 and ValueMax 300 accept
                            // "300" but reject "301" and "0".
                            short ValueMin = 0;
                            short ValueMax = Int16.MaxValue;
                            if (parameter.ValueMinMaxSet)
                            {
                                ValueMin = (short) parameter.ValueMin;
                                ValueMax = (short) parameter.ValueMax;
                            }
                            if (value >= ValueMin && value <= ValueMax)
                                SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex].Value = value;
                            else
                            {
                                SystemSounds.Beep.Play();
                                ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = param.ToString();
                            }
                        }
                        else
                        {
                            SystemSounds.Beep.Play();
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = param.ToString();
                        }
                    }
                    else if (param is long || parameter.ValueMax == 999999)
                    {
                        // Handles long values and any parameter with ValueMax 999999. These are
                        // tenths shown with one decimal digit, so the text is normalised before
                        // parsing.
                        if (readvalue is string)
                        {
                            long value;
                            string readvaluestring = (string)readvalue;
                            if (readvaluestring.Length < 2)
                                readvaluestring += "0";
                            else
                            {
                                // If the second-to-last character is a separator, it is removed:
                                // "12,5" and "12.5" both become "125". Otherwise a zero is
                                // appended, so "12" becomes "120", and a single character such as
                                // "7" becomes "70".
                                char c = readvaluestring[readvaluestring.Length - 2];
                                if (c == '.' || c == ',')
                                    readvaluestring = readvaluestring.Substring(0, readvaluestring.Length - 2) +
                                                      readvaluestring[readvaluestring.Length - 1];
                                else
                                    readvaluestring += "0";
                            }

                            // The limits are also in tenths. Without ValueMinMaxSet, any
                            // non-negative value is accepted.
                            if (Int64.TryParse(readvaluestring, out value))
                            {
                                long ValueMin = 0;
                                long ValueMax = Int64.MaxValue;
                                if (parameter.ValueMinMaxSet)
                                {
                                    ValueMin = parameter.ValueMin;
                                    ValueMax = parameter.ValueMax;
                                }
                                if (value >= ValueMin && value <= ValueMax)
                                    SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex].Value = value;
                                else
                                {
                                    SystemSounds.Beep.Play();
                                    // Restores the old value in the same display form, for example
                                    // 125 becomes "12,5".
                                    ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = (long)param / 10 + "," + (long)param % 10;
                                }
                            }

                            else
                            {
                                SystemSounds.Beep.Play();
                                ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = (long)param / 10 + "," + (long)param % 10;
                            }
                        }
                        else
                        {
                            SystemSounds.Beep.Play();
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = param;
                        }
                    }

                    else if (param is string)
                    {
                        if (readvalue is string)
                        {
                            // After trimming, a string parameter may contain only '0', '1', '.'
                            // and '-'. For example, " 10-1. " is stored as "10-1.", while "102"
                            // beeps and restores the old text. An empty or all-blank entry passes
                            // and is stored as an empty string.
                            string x = ((string)readvalue).Trim();
                            for (int i = 0; i < x.Length; i++)
                            {
                                if (x[i] != '.' && x[i] != '-' && x[i] != '1' && x[i] != '0')
                                {
                                    x = null;
                                    break;
                                }
                            }
                            if (x == null)
                            {
                                SystemSounds.Beep.Play();
                                ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = param;
                            }
                            else
                            {
                                SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex].Value = x;
                            }
                        }
                        else
                        {
                            SystemSounds.Beep.Play();
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = param;
                        }
                    }
                    else
                    {
                        // A stored type not handled above only shows a format message; nothing is
                        // stored.
                        MessageBox.Show("Chyba vstupního formátu");
                    }

                }
            }
            catch (System.InvalidOperationException)
            {
                // An InvalidOperationException from anywhere in the handler is swallowed with a
                // beep. Whatever was stored before it stays in the model.
                SystemSounds.Beep.Play();
            }
        }

        //Kliknutí na daný parametr programu
        private void ParamsDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the header row are ignored and only bool parameters react. Their cells are
            // read-only, so the click itself is the editor.
            if (e.RowIndex >= 0)
            {
                //Pokud je jediná doladovací možnost, je to boolean -- TRUE FALSE (ANO NE)
                SimpleAppParameter param = SimpleApps[SelectedSimpleAppIndex].Parameters[e.RowIndex];
                if (param.Value is bool)
                {
                    //Hack, je realizován výjimkou, aby se zafarbovali pouze zvolené parametry
                    //Hack, Jsou to parametry, ktere jde zafarbovat (ZCO,OLC,MLT)
                    //HINT: Jde o body A-J a ZCO,OLC,MLT
                    /////HACK start/////
                    if (param.Code > 100 && param.Code < 110)
                    {
                        // The cell colour, not the model value, decides the current state.
                        // Clicking a red cell with code 101–109 turns it green "Ano" and every
                        // other bool in that group red "Ne", leaving one on. Clicking the green
                        // one does nothing. The new cell values reach the model through
                        // ParamsDataGridView_CellValueChanged.
                        if (ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor == Color.LightCoral)
                        {
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = "Ano";
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor = Color.LightGreen;

                            // i follows the grid row of each parameter, matching rows to
                            // Parameters by position.
                            int i = 0;
                            foreach (SimpleAppParameter parameter in SimpleApps[SelectedSimpleAppIndex].Parameters)
                            {
                                if (parameter.Value is bool && (parameter.Code > 100 && parameter.Code < 110) &&
                                    param.Code != parameter.Code)
                                {
                                    ParamsDataGridView.Rows[i].Cells["ValueColumn"].Style.BackColor = Color.LightCoral;
                                    ParamsDataGridView.Rows[i].Cells["ValueColumn"].Value = "Ne";
                                }
                                i++;
                            }
                        }

                    }
                    else if (param.Code > 90 && param.Code < 100)
                    {
                        // Codes 91–99 form a second group with the same one-on rule.
                        if (ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor == Color.LightCoral)
                        {
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = "Ano";
                            ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor = Color.LightGreen;

                            int i = 0;
                            foreach (SimpleAppParameter parameter in SimpleApps[SelectedSimpleAppIndex].Parameters)
                            {
                                if (parameter.Value is bool && (parameter.Code > 90 && parameter.Code < 100) &&
                                    param.Code != parameter.Code)
                                {
                                    ParamsDataGridView.Rows[i].Cells["ValueColumn"].Style.BackColor = Color.LightCoral;
                                    ParamsDataGridView.Rows[i].Cells["ValueColumn"].Value = "Ne";
                                }
                                i++;
                            }
                        }

                    }

                        //Pokud nemá, jde pouze o vymazání existence parametru (není aktivován)
                    else if (ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor ==
                             Color.LightCoral)
                    {
                        // A bool outside both groups simply toggles: red becomes green "Ano" here,
                        // and green becomes red "Ne" below.
                        ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = "Ano";
                        ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor = Color.LightGreen;

                    }
                    else
                    {
                        ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Style.BackColor = Color.LightCoral;
                        ParamsDataGridView.Rows[e.RowIndex].Cells["ValueColumn"].Value = "Ne";
                    }
                    // Tells ParamsDataGridView_MouseUp to clear the current cell once the button
                    // is released, so no cell stays highlighted after a toggle.
                    UnSelectCells = true;
                }
            }
        }

        //Odvybrání dané buňky ve sloupci
        private void ParamsDataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            if (UnSelectCells)
            {
                ParamsDataGridView.CurrentCell = null;
            }
            // The flag is reset on every mouse-up, so only a preceding bool click clears the cell.
            UnSelectCells = false;
        }

        //ComboBox - Changed (změna zvoleného programu
        private void ProgramComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection of -1 keeps the previous index, so the grid reloads the program that was
            // already chosen.
            if (ProgramComboBox.SelectedIndex >= 0)
            {
                SelectedSimpleAppIndex = ProgramComboBox.SelectedIndex;
            }
            SimpleAppToDataGrid(SimpleApps[SelectedSimpleAppIndex]);
        }

        //Simple Application -> DataGrid
        private void SimpleAppToDataGrid(SimpleApp simpleApp)
        {
            // Rebuilds all rows from simpleApp, one per parameter of a handled type, in list
            // order. The other handlers rely on this order to map rows to parameters.
            ParamsDataGridView.Rows.Clear();
            // foundA and foundZ record whether a true value was already seen in the 101–109 and
            // 91–99 groups. Any later true in the same group is set to false in the model, so each
            // group shows at most one green row.
            bool foundA = false;
            bool foundZ = false;
            foreach (SimpleAppParameter parameter in simpleApp.Parameters)
            {
                if (parameter.Value is bool)
                {
                    //Hack pro vykreslení vlastního parametru
                    //Hack pro body A-J
                    //Hint: Jde o body A-J a ZCO,OLC,MLT
                    /////HACK start/////
                    if (parameter.Code > 100 && parameter.Code < 110)
                    {
                        if (foundA == false)
                        {
                            if ((bool)parameter.Value == true)
                            {
                                foundA = true;
                            }
                        }
                        else
                        {
                            parameter.Value = false;
                        }
                        // Bool cells are read-only and show "Ano" or "Ne", green for true and red
                        // for false. ParamsDataGridView_CellMouseDown tests this colour.
                        ParamsDataGridView.Rows.Add(parameter.Name, (bool)parameter.Value == true ? "Ano" : "Ne");
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].ReadOnly = true;
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].Style.BackColor =
                            (bool)parameter.Value ? Color.LightGreen : Color.LightCoral;
                    }
                    //Hack pro vykreslení vlastnícho parametru
                    //Hack pro body ZCO,OLC,MLT
                    //Hint: Jde o body A-J a ZCO,OLC,MLT
                    /////HACK end/////
                    else if (parameter.Code > 90 && parameter.Code < 100)
                    {
                        if (foundZ == false)
                        {
                            if ((bool)parameter.Value == true)
                            {
                                foundZ = true;
                            }
                        }
                        else
                        {
                            parameter.Value = false;
                        }
                        ParamsDataGridView.Rows.Add(parameter.Name, (bool)parameter.Value == true ? "Ano" : "Ne");
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].ReadOnly = true;
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].Style.BackColor =
                            (bool)parameter.Value ? Color.LightGreen : Color.LightCoral;
                    }

                    else
                    {
                        ParamsDataGridView.Rows.Add(parameter.Name, (bool)parameter.Value == true ? "Ano" : "Ne");
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].ReadOnly = true;
                        ParamsDataGridView.Rows[ParamsDataGridView.Rows.Count - 1].Cells["ValueColumn"].Style.BackColor =
                            (bool)parameter.Value ? Color.LightGreen : Color.LightCoral;
                    }
                }
                else if (parameter.Value is int)
                {
                    // Int values are converted to short in the model here, so later edits go
                    // through the short branch of ParamsDataGridView_CellValueChanged.
                    parameter.Value = Int16.Parse(((int)parameter.Value).ToString());
                    ParamsDataGridView.Rows.Add(parameter.Name, parameter.Value);
                }
                else if (parameter.Value is short)
                {
                    ParamsDataGridView.Rows.Add(parameter.Name, ((short)parameter.Value).ToString());
                }
                else if (parameter.Value is long) //Long - čas
                {
                    // Long values are tenths: the last digit goes after a comma, so 125 shows as
                    // "12,5".
                    string cas = ((long)parameter.Value).ToString();
                    cas = cas.Substring(0, cas.Length - 1) + "," + cas[cas.Length - 1].ToString();
                    ParamsDataGridView.Rows.Add(parameter.Name, cas);
                }
                else if (parameter.Value is string)
                {
                    ParamsDataGridView.Rows.Add(parameter.Name, parameter.Value);

                }
            }

            //Odvyberu řádek (protože se defaultně zvolí nyní)
            ParamsDataGridView.Rows[0].Selected = false;
        }


        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        //Button Write -> Zapiš
        private void WriteButton_Click(object sender, EventArgs e)
        {
            ((Control)(sender)).Enabled = false;
            // Each action builds a fresh CommForm and copies the port name from the previous one,
            // so the last chosen port is offered again. PortForm edits that serial port, and the
            // button stays disabled until the dialogs close.
            commForm = new CommForm { serialPort = { PortName = commForm.serialPort.PortName } };
            PortForm portform = new PortForm(commForm.serialPort);
            if (portform.ShowDialog() == DialogResult.OK)
            {
                // Init receives the whole list, the selected program and the write task, and the
                // dialog then runs modally.
                commForm.Init(SimpleApps, SimpleApps[SelectedSimpleAppIndex], SmartReleEasyProgTasks.WriteSimple);
                commForm.ShowDialog();
            }
            ((Control)(sender)).Enabled = true;
        }

        //ButtonRead -> Načti
        private void ReadButton_Click(object sender, EventArgs e)
        {
            ((Control)(sender)).Enabled = false;
            System.Threading.Thread.Sleep(100);
            commForm = new CommForm { serialPort = { PortName = commForm.serialPort.PortName } };
            PortForm portform = new PortForm(commForm.serialPort);

            if (portform.ShowDialog() == DialogResult.OK)
            {
                // Runs the read task. Only when the dialog ends with OK is the program read from
                // the device shown.
                commForm.Init(SimpleApps, SimpleApps[SelectedSimpleAppIndex], SmartReleEasyProgTasks.ReadSimple);
                commForm.ShowDialog();
                if (commForm.DialogResult == DialogResult.OK)
                {
                    // Setting Text on the drop-down list may change the selection and reload the
                    // grid from SimpleApps. The grid is therefore filled from ReadApp afterwards,
                    // so ReadApp is what remains on screen.
                    ProgramComboBox.Text = commForm.ReadApp.Name;
                    SimpleAppToDataGrid(commForm.ReadApp);
                }
            }
            ((Control)(sender)).Enabled = true;
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.I)
            {
                commForm = new CommForm { serialPort = { PortName = commForm.serialPort.PortName } };
                PortForm portform = new PortForm(commForm.serialPort);
                if (portform.ShowDialog() == DialogResult.OK)
                {
                    commForm.Init(SimpleApps, SimpleApps[SelectedSimpleAppIndex], SmartReleEasyProgTasks.Info);
                    commForm.ShowDialog();
                }
            }
        }

        private void ParamsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void ParamsDataGridView_MouseEnter(object sender, EventArgs e)
        {
            // Focusing the grid when the pointer enters it sends mouse-wheel scrolling to the grid
            // instead of the combo box.
            ParamsDataGridView.Focus();
        }
    }
}
