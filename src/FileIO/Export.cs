/*
 * Exports a processed driver's extended magnitude and minimum phase to a three-column text file.
 * Dialog shows a modal form with a list of formats. Its Accept button passes the chosen text to
 * Execute, which maps it back to an ExportType.Name and picks the matching BaseData subclass, or
 * else opens CustomDialog. CustomDialog's Accept builds a frequency list from the entered count
 * and limits through ExecuteCustom. Both paths end in ExportToFile, which samples the driver's
 * arrays at each export frequency, and then in ToFile, which asks for a path and writes the rows.
 * The driver must already hold extendedMagnitudes, maxMagnitude and calculatedMinimumPhases.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MinPhase.FileIO
{
    class Export
    {
        public void Dialog(Driver driver)
        {
            string title = "Export Minimum-Phase to File";
            string mesg = "Select which file settings to use for the file.\n" +
                "The frequency range of any named file type should match the range used by that app.\n" +
                "This should mean that no interpolation by those apps will be required.\n" +
                "The custom option will be a new range with log-based spacing.";
            // DropDownList prevents free typing, so dropDown.Text can only be one of the items
            // added below.
            ComboBox dropDown = new ComboBox()
            {
                DropDownStyle = ComboBoxStyle.DropDownList,
                Left = 15,
                Width = 180,
                Top = 90,
            };

            // The item texts come from ExportType.GetString, and Execute parses the selected text
            // back with GetEnumFromDescriptionAttribute, so both must use the same strings.
            dropDown.Items.Add(ExportType.GetString(ExportType.Name.WinPCD));
            dropDown.Items.Add(ExportType.GetString(ExportType.Name.SoundEasy));
            dropDown.Items.Add(ExportType.GetString(ExportType.Name.Custom));
            // On a DropDownList combo, setting Text selects the item with that text, which makes
            // WinPCD the default choice.
            dropDown.Text = ExportType.GetString(ExportType.Name.WinPCD);

            // using disposes the form after ShowDialog returns; the button handlers close it
            // earlier.
            using (Form exportForm = new Form()
            {
                Width = 450,
                Height = 160,
                Text = title,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
            })
            {
                Label textLabel = new Label()
                {
                    Left = 50,
                    Top = 20,
                    Width = 350,
                    Height = 60,
                    Text = mesg,
                };
                // DialogResult.Yes also closes the modal form after the Click handler returns. The
                // handler runs the whole export, including any nested dialogs, while this form is
                // still open.
                Button confirmation = new Button()
                {
                    Text = "Accept",
                    Left = 250,
                    Width = 80,
                    Top = 90,
                    Name = "Accept",
                    DialogResult = DialogResult.Yes,
                };
                Button cancel = new Button()
                {
                    Text = "Cancel",
                    Left = 340,
                    Width = 80,
                    Top = 90,
                    Name = "Cancel",
                    DialogResult = DialogResult.Cancel,
                };
                // Passes the current selection text, not an index, to Execute.
                confirmation.Click += delegate
                {
                    string selection = dropDown.Text;
                    Execute(selection, driver);
                    exportForm.Close();
                };
                cancel.Click += delegate
                {
                    exportForm.Close();
                };
                exportForm.Controls.Add(textLabel);
                exportForm.Controls.Add(dropDown);
                exportForm.Controls.Add(confirmation);
                exportForm.Controls.Add(cancel);
                // Enter triggers Accept and Escape triggers Cancel.
                exportForm.AcceptButton = confirmation;
                exportForm.CancelButton = cancel;
                exportForm.ShowDialog();
            }
        }
        public void CustomDialog(Driver driver)
        {
            string title = "Custom File Export Settings";
            string mesg = "Select the custom settings to use for the export file.\n" +
                "The frequency range will be from the minimum to maximum values entered.\n" +
                "The frequency spacing will be log-based with the number of points as entered.";

            using (Form customForm = new Form()
            {
                Width = 450,
                Height = 250,
                Text = title,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
            })
            {
                Label textLabel = new Label()
                {
                    Left = 50,
                    Top = 20,
                    Width = 350,
                    Height = 80,
                    Text = mesg,
                };
                // The ranges keep the low limit at or below the high limit: low runs from 10 to
                // 1000 Hz, high from 1000 to 100000 Hz, and the point count from 10 to 5000.
                NumericUpDown updownMin = new NumericUpDown()
                {
                    Left = 100,
                    Top = 130,
                    Width = 60,
                    Height = 20,
                    Minimum = 10,
                    Maximum = 1000,
                    Value = 10,
                };
                Label labelMin = new Label()
                {
                    Left = 100,
                    Top = 110,
                    Width = 60,
                    Text = "Low Freq",
                    AutoSize = true,
                };
                NumericUpDown updownMax = new NumericUpDown()
                {
                    Left = 180,
                    Top = 130,
                    Width = 60,
                    Height = 20,
                    Minimum = 1000,
                    Maximum = 100000,
                    Value = 50000,
                };
                Label labelMax = new Label()
                {
                    Left = 180,
                    Top = 110,
                    Width = 60,
                    Text = "High Freq",
                    AutoSize = true,
                };
                NumericUpDown updownPoints = new NumericUpDown()
                {
                    Left = 260,
                    Top = 130,
                    Width = 60,
                    Height = 20,
                    Minimum = 10,
                    Maximum = 5000,
                    Value = 1000,
                };
                Label labelPoints = new Label()
                {
                    Left = 260,
                    Top = 110,
                    Width = 60,
                    Text = "# Points",
                    AutoSize = true,
                };
                // Neither button sets DialogResult, so the form closes only through the Close
                // calls in the handlers.
                Button confirmation = new Button()
                {
                    Text = "Accept",
                    Left = 250,
                    Top = 180,
                    Width = 80,
                    Name = "Accept",
                };
                Button cancel = new Button()
                {
                    Text = "Cancel",
                    Left = 340,
                    Top = 180,
                    Width = 80,
                    Name = "Cancel",
                };
                confirmation.Click += delegate
                {
                    // The export, including its save dialog, runs before this form closes.
                    ExecuteCustom(updownPoints.Value, updownMin.Value, updownMax.Value, driver);
                    customForm.Close();
                };
                cancel.Click += delegate
                {
                    customForm.Close();
                };

                customForm.Controls.Add(textLabel);
                customForm.Controls.Add(updownMin);
                customForm.Controls.Add(labelMin);
                customForm.Controls.Add(updownMax);
                customForm.Controls.Add(labelMax);
                customForm.Controls.Add(updownPoints);
                customForm.Controls.Add(labelPoints);
                customForm.Controls.Add(confirmation);
                customForm.Controls.Add(cancel);
                customForm.ShowDialog();
            }
        }
        /// <summary>
        /// NumericUpDown values are decimal; they are converted to int and passed to SetFullRange
        /// in the order point count, low frequency, high frequency.
        /// </summary>
        private void ExecuteCustom(decimal updownPoints, decimal updownMin, decimal updownMax, Driver driver)
        {
            BaseData customData = new BaseData();
            customData.frequencies = FrequencyRange.SetFullRange(Convert.ToInt32(updownPoints), Convert.ToInt32(updownMin), Convert.ToInt32(updownMax)).ToList();
            ExportToFile(driver, customData);
        }
        public void Execute(string selection, Driver driver)
        {
            // Text that does not parse to an ExportType.Name falls to a default branch and returns
            // without exporting.
            Enum type = ExportType.GetEnumFromDescriptionAttribute<Enum>(selection);
            BaseData exportData = new BaseData();
            switch (type)
            {
                // The type pattern matches only when the parsed enum is an ExportType.Name, and
                // binds it as name for the inner switch.
                case ExportType.Name name:
                    switch (name)
                    {
                        case ExportType.Name.WinPCD:
                            exportData = new WinPCD();
                            break;
                        case ExportType.Name.SoundEasy:
                            exportData = new SoundEasy();
                            break;
                        // Custom returns here because CustomDialog runs its own export when
                        // accepted.
                        case ExportType.Name.Custom:
                            CustomDialog(driver);
                            return;
                        default:
                            return;
                    }
                    break;
                default:
                    return;
            }
            // Finally, export data to file, based on other driver data
            ExportToFile(driver, exportData);
        }

        /// <summary>
        /// Needs a driver that has been fully processed, since both of its arrays are read at
        /// positions taken from DynamicFreqs.
        /// </summary>
        private static void ExportToFile(Driver driver, BaseData data)
        {
            int dataCount = data.frequencies.Count;
            // interpolate normalized magnitudes to selected frequency list
            double[,] exportMeasurement = new double[dataCount, 3];
            {
                for (int x = 0; x < dataCount; ++x)
                {
                    // Each export frequency takes the values stored at the DynamicFreqs index that
                    // Utils.FindClosestIndex returns for it, so no blending between grid points
                    // happens here.
                    int y = Utils.FindClosestIndex(data.frequencies[x], FrequencyRange.DynamicFreqs);
                    exportMeasurement[x, 0] = data.frequencies[x];
                    // Adding maxMagnitude undoes NormalizeToZeroSPL: an extended value of -6 dB
                    // with a maxMagnitude of 86 is written as 80.
                    exportMeasurement[x, 1] = driver.extendedMagnitudes[y] + driver.maxMagnitude;
                    exportMeasurement[x, 2] = driver.calculatedMinimumPhases[y];
                }
                // ToFile is called once, after every row has been filled.
                ToFile(exportMeasurement, @"C:\");
            }
        }

        /// <summary>
        /// Writes nothing when the dialog is cancelled. Phase is converted from radians to degrees
        /// on output; frequency and magnitude are written as they are, with six decimals.
        /// </summary>
        public static void ToFile(double[,] data, string defaultDir)
        {
            SaveFileDialog saveDialog = new SaveFileDialog()
            {
                Filter = "Text Files (.FRD)|*.frd|All Files (*.*)|*.*",
                FilterIndex = 1,
                CheckPathExists = true,
                InitialDirectory = defaultDir
            };

            DialogResult saveResult = saveDialog.ShowDialog();
            if (saveResult == DialogResult.OK)
            {
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(saveDialog.FileName))
                {
                    try
                    {
                        // The leading '*' makes CvsExtension treat this header as a comment line,
                        // and the three space-separated columns match its whitespace split, so an
                        // exported file can be imported again.
                        file.WriteLine("* Frequency    Magnitude    Phase");
                        // data.Length counts every element of the [n,3] array, so dividing by 3
                        // gives the row count.
                        for (int i = 0; i < data.Length / 3; i++)
                        {
                            file.WriteLine(data[i, 0].ToString("F6") + " "
                                + data[i, 1].ToString("F6") + " "
                                + (data[i, 2] * 180 / Math.PI).ToString("F6")
                                );
                        }
                        file.Close();
                    }
                    catch (Exception error)
                    {
                        // A write failure is reported in a message box, and the partly written
                        // file is left in place.
                        MessageBox.Show(string.Format("Error saving {0}: {1}", saveDialog.FileName, error));
                    }
                }
            }
            saveDialog.Dispose();
        }
    }
}
