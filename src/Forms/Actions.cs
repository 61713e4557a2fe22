using System.Linq;
using System.Windows.Forms;

namespace MinPhase.Forms
{
    /// <summary>
    /// Helpers to find an open form and a control on it by name.
    /// </summary>

    internal class Actions
    {
        /// <summary>
        /// Matches on the Name property, not the caption; the first match wins and null means no
        /// open form has that name.
        /// </summary>
        public static Form FindForm(string formname)
        {
            FormCollection fc = Application.OpenForms;
            foreach (Form frm in fc)
            {
                if (frm.Name == formname)
                {
                    return frm;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches child controls recursively and returns null when none matches; form1 must not
        /// be null.
        /// </summary>
        public static Control FindControl(Form form1, string controlName)
        {
            //The string must contain the name of the desired this.Controls.Find(string,bool)
            //Use the Name property (not text) of the object in the Form Designer
            Control control = form1.Controls.Find(controlName, true).FirstOrDefault();
            return control;
        }
    }         // End Actions
}
