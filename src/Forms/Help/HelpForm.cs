using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace MinPhase.Forms.Help
{
    /// <summary>
    /// HelpForm.cs
    /// </summary>
    /// <para>This form shows the help file in a rich text box when it is loaded.</para>
    /// <para>
    /// The Print pdf File button opens the pdf version of the help file in the default
    /// pdf application, from which it can be printed.
    /// </para>
    /// <para>
    /// InitPrint lets the user choose a font with fontDialog1 and creates a PrintDocument
    /// that prints the given text page by page.
    /// </para>

    public partial class HelpForm : System.Windows.Forms.Form
    {
        string TextToPrint;
        Font font;

        public HelpForm()
        {
            InitializeComponent();
            ToolTip tip = new ToolTip();
            // buttonPreview is the "Print pdf File" button, which opens the PDF rather than
            // printing it here.
            InitToolTip(tip, this.buttonPreview, "This button will open the pdf file in whatever app is set as the default for pdf files.\nThe file can then be printed using the pdf app.");
        }

        private void InitToolTip(ToolTip toolTip, Control control, string text)
        {
            toolTip.AutomaticDelay = 1000;
            toolTip.AutoPopDelay = 10000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 2000;
            toolTip.SetToolTip(control, text);
            toolTip.ShowAlways = true;
        }

        // The Preview button opens the pdf help file
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            PrintPDF();
        }

        // Let the user choose a font, then create a document that prints the text.

        public PrintDocument InitPrint(string TextToPrint)
        {

            // If the dialog is cancelled the font field keeps its earlier value; until a font is
            // chosen, printing uses the form's Font.
            DialogResult result = fontDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                font = fontDialog1.Font;
                helpRichTextBox.Font = font;
            }
            // Kept in a field because PrintPage consumes it page by page; each call to InitPrint
            // resets it.
            this.TextToPrint = TextToPrint;
            PrintDocument pd = new PrintDocument();
            pd.OriginAtMargins = true;
            pd.PrintPage += new PrintPageEventHandler(this.PrintPage);
            return pd;
        }

        // And add a PrintPage event handler to just blast out the text (without any formatting)

        private void PrintPage(Object sender, PrintPageEventArgs e)
        {
            // Make a Rectangle of the size of the margin bounds
            Rectangle printArea = new Rectangle(Point.Empty, e.MarginBounds.Size);

            // Measuring and drawing use the same font, format and area, so charactersOnPage
            // matches exactly what was drawn.
            StringFormat format = StringFormat.GenericTypographic;
            int charactersOnPage;
            int linesPerPage;
            e.Graphics.MeasureString(TextToPrint, font ?? this.Font, printArea.Size, format,
                out charactersOnPage, out linesPerPage);
            e.Graphics.DrawString(TextToPrint, font ?? this.Font, Brushes.Black, printArea, format);
            // Drops the printed part, so the next PrintPage call starts where this page ended.
            TextToPrint = TextToPrint.Substring(charactersOnPage);

            // Check for more pages
            e.HasMorePages = TextToPrint.Length > 0;
        }

        // When the form loads, read in the help file and put it in the rich text box

        private void HelpForm_Load(object sender, EventArgs e)
        {
            try
            {
                string dirPath = (Path.GetDirectoryName(Application.ExecutablePath));
                // The help files are expected under Forms\Help\HelpFiles next to the executable.
                string filelocation = dirPath + "\\Forms\\Help\\HelpFiles\\MinPhaseHelp.rtf";

                // A concatenated path is never null, so a missing file shows up only through the
                // exception handler below.
                if (filelocation != null)
                {
                    helpRichTextBox.LoadFile(filelocation, RichTextBoxStreamType.RichText);
                }
                else
                {
                    MessageBox.Show("Cannot open the help file");
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("Exception: Cannot open the help file");
            }

        }

        private void PrintPDF()
        {
            //Open the PDF file using the preinstalled PDF reader on the system
            string dirPath = (Path.GetDirectoryName(Application.ExecutablePath));
            string filelocation = dirPath + "\\Forms\\Help\\HelpFiles\\MinPhaseHelp.pdf";

            // Checked first so a missing file gets a clear message instead of a shell error.
            if (File.Exists(filelocation))
            {
                try
                {
                    // Configure the start info.
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        FileName = filelocation, // Path to the PDF file
                        CreateNoWindow = false,     // Optional: Show a window for the PDF viewer
                        UseShellExecute = true      // ShellExecute is needed to launch the app
                    };

                    // Start the process
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: " + ex.Message);
                }
            }
            else
            {
                MessageBox.Show("File " + filelocation + " not found.");
            }
        }
    }

}
