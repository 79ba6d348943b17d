/*
 * Static helpers for Windows Forms screens. Several walk a control tree recursively to recolour
 * labels, clear text boxes, or flip the visibility of controls whose back colour is exactly
 * Color.Yellow. The combo helpers reload a combo's items and then select an entry by exact text,
 * falling back to the first item. The remaining members build error, version and build text from
 * exceptions, the entry assembly and a file's last write time, and turn wildcard patterns into
 * anchored regular expressions. A console demo filters and sorts a list. No state is shared
 * between the methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
using System.IO;



namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// Holds no fields, so each helper works only on its arguments and on the controls reachable
    /// from them.
    /// </summary>
    public static class UtilityLibrary
    {

        #region In Use

        /// <summary>
        /// Only controls without children get recoloured, so containers keep their own ForeColor
        /// while every Label beneath them, at any depth, takes the colour.
        /// </summary>
        public static void changeControlVisByColour(Control f, System.Drawing.Color color)
        {
            foreach (Control ctrl in f.Controls)
            {
                if (ctrl.HasChildren)
                {
                    changeControlVisByColour(ctrl, color);
                }
                else if (ctrl is Label)
                {
                    ctrl.ForeColor = color;
                }
            }
        }

        /// <summary>
        /// Works depth-first. A TextBoxBase, such as a TextBox, RichTextBox or MaskedTextBox, is
        /// emptied and not descended into; every other control's children are visited, so passing a
        /// form's Controls clears text boxes inside nested panels and tabs too.
        /// </summary>
        public static void ClearTextBoxes(Control.ControlCollection ctrlCollection)
        {
            foreach (Control ctrlIn in ctrlCollection)
            {
                if (ctrlIn is TextBoxBase)
                {
                    ((TextBoxBase)ctrlIn).Text = string.Empty;
                }
                else
                {
                    ClearTextBoxes(ctrlIn.Controls);
                }
            }
        }

        /// <summary>
        /// Looks only at the form's direct children, so yellow controls inside panels or group
        /// boxes are untouched; ToggleDeveloperVisibilityRecursive reaches those. Each match flips
        /// on its own: with one visible and one hidden, the two swap.
        /// </summary>
        public static void ToggleDeveloperVisibility(Form pfrmForm)
        {
            foreach (Control ctrlChildControl in pfrmForm.Controls)
            {
                // Color equality also compares how the colour was made, so a yellow built with
                // Color.FromArgb does not equal Color.Yellow and is skipped.
                if (ctrlChildControl.BackColor == System.Drawing.Color.Yellow)
                {
                    ToggleVisibility(ctrlChildControl);
                }
            }
        }

        /// <summary>
        /// Every top-level control is passed to GetDevControls, so yellow controls at any depth are
        /// toggled; a yellow container and a yellow child inside it are both flipped.
        /// </summary>
        public static void ToggleDeveloperVisibilityRecursive(Form pfrmForm)
        {
            foreach (Control ctrl in pfrmForm.Controls)
            {
                foreach (Control devInterface in GetDevControls(ctrl))
                {
                    ToggleVisibility(devInterface);
                }
            }
        }

        /// <summary>
        /// Lazy depth-first iterator: it yields the control itself when it is yellow, then the
        /// yellow results from each child subtree in order, and nothing is examined until the
        /// caller enumerates.
        /// </summary>
        static IEnumerable<Control> GetDevControls(Control pctrlControl)
        {
            if (pctrlControl.BackColor == System.Drawing.Color.Yellow)
                yield return pctrlControl;

            if (pctrlControl.HasChildren)
                foreach (Control c in pctrlControl.Controls)
                    foreach (Control devInterface in GetDevControls(c))
                        if (devInterface.BackColor == System.Drawing.Color.Yellow)
                            yield return devInterface;
        }

        /// <summary>
        /// Depth-first iterator over every TextBox at or under the control, with the control itself
        /// first.
        /// </summary>
        private static IEnumerable<TextBox> GetTextBoxes(Control control)
        {
            var t = control as TextBox;
            if (t != null)
                yield return t;

            if (control.HasChildren)
                foreach (Control c in control.Controls)
                    foreach (TextBox tc in GetTextBoxes(c))
                        yield return tc;
        }

        /// <summary>
        /// Visible reads false whenever a parent is hidden, so a control under a hidden container
        /// is always set to true here, even if it was already true.
        /// </summary>
        public static void ToggleVisibility(Control ctrl)
        {
            if (ctrl.Visible == true)
            {
                ctrl.Visible = false;
            }
            else
            {
                ctrl.Visible = true;
            }
        }

        /// <summary>
        /// One-way counterpart of ToggleDeveloperVisibility: it hides the form's direct yellow
        /// children whatever their current state and does not recurse into containers.
        /// </summary>
        public static void ToggleDeveloperVisibilityOff(Form pfrmForm)
        {
            foreach (Control ctrlChildControl in pfrmForm.Controls)
            {
                if (ctrlChildControl.BackColor == Color.Yellow)
                {
                    ctrlChildControl.Visible = false;
                }
            }
        }

        /// <summary>
        /// Only Checked maps to true; Unchecked and Indeterminate both give false.
        /// </summary>
        public static bool CheckStateToBoolean(CheckState pchkState)
        {
            bool blnReturn = false;

            if (pchkState == CheckState.Checked)
            {
                blnReturn = true;
            }

            return blnReturn;
        }

        /// <summary>
        /// Acts only on CheckBox controls that are direct children of the group box; boxes nested
        /// in a panel inside it are skipped. A box whose value changes raises its CheckedChanged
        /// handlers.
        /// </summary>
        public static void SelectAllNone(GroupBox pgrpGroupBox, bool pblnChecked)
        {
            foreach (CheckBox chk in pgrpGroupBox.Controls.OfType<CheckBox>())
            {
                chk.Checked = pblnChecked;
            }
        }

        /// <summary>
        /// Same scope as SelectAllNone: direct CheckBox children only, while nested boxes and other
        /// control types keep their Enabled state.
        /// </summary>
        public static void EnableAllNone(GroupBox pgrpGroupBox, bool pblnEnabled)
        {
            foreach (CheckBox chk in pgrpGroupBox.Controls.OfType<CheckBox>())
            {
                chk.Enabled = pblnEnabled;
            }
        }

        /// <summary>
        /// Replaces the items with the list in its order, then hands selection to
        /// ComboSetToFoundText. The found index stays local and pstrMsg is left unchanged, so the
        /// return value is true whenever no exception escapes.
        /// </summary>
        public static bool ComboLoadFromList(ComboBox pcboComboBox, List<string> plstComboContents, string pstrItemToSelect, bool pblnSetToFound, ref string pstrMsg)
        {
            int intFoundIndex = -1;
            // Clearing first means no items from an earlier call remain; an empty list leaves the
            // combo empty with nothing selected.
            pcboComboBox.Items.Clear();

            //populate the comboBox
            foreach (string strItem in plstComboContents)
            {
                pcboComboBox.Items.Add(strItem);

            }

            //search and set to found text
            ComboSetToFoundText(pcboComboBox, pstrItemToSelect, pblnSetToFound, ref intFoundIndex);
            return true;
        }

        /// <summary>
        /// Selection rules: with no items, nothing changes. An empty search string selects item 0.
        /// An exact, case-insensitive match returns true and is selected only when pblnSetToFound
        /// is set. A miss selects item 0. Example: items "A","B", search "b", pblnSetToFound false
        /// gives index 1, returns true and leaves the selection unchanged.
        /// </summary>
        public static bool ComboSetToFoundText(ComboBox pcboComboBox, string pstrString, bool pblnSetToFound, ref int pintFoundIndex)
        {
            bool blnFound = false;

            try
            {
                if (pcboComboBox.Items.Count > 0)
                {
                    if (pstrString == string.Empty)
                    {
                        pcboComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        pintFoundIndex = pcboComboBox.FindStringExact(pstrString);
                        if (pintFoundIndex > -1)
                        {
                            blnFound = true;
                            if (pblnSetToFound)
                            {
                                pcboComboBox.SelectedIndex = pintFoundIndex;
                            }
                        }
                        else
                        {
                            pcboComboBox.SelectedIndex = 0;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are shown in a message box instead of being thrown, and the method then
                // returns false.
                MessageBox.Show(exc.Message + " | " + exc.Source + " | " + exc.StackTrace);
            }

            return blnFound;

        }

        /// <summary>
        /// Equivalent to !pblnValue.
        /// </summary>
        public static bool BooleanReverse(bool pblnValue)
        {
            if (pblnValue == true)
                return false;
            else
                return true;


        }

        #endregion

        /// <summary>
        /// Puts a blank line between the parts: method, message, source, stack trace and file name.
        /// The exception is only read, not logged or shown.
        /// </summary>
        public static string ErrorMessage(Exception pex, string pstrMethodName, string pstrFileName)
        {
            string strMessage = "Method: " + pstrMethodName + Environment.NewLine +
                Environment.NewLine +
                "Error Message: " + pex.Message.ToString() + Environment.NewLine +
                Environment.NewLine +
                "Error Source: " + pex.Source.ToString() + Environment.NewLine +
                Environment.NewLine +
                "Error Stack: " + pex.StackTrace.ToString() + Environment.NewLine +
                Environment.NewLine +
                "File Name: " + pstrFileName;

            return strMessage;

        }

        /// <summary>
        /// Regex subclass whose pattern is a wildcard translated by the nested WildcardToRegex, so
        /// a match must cover the whole string: "*.txt" matches "a.txt" but not "a.txt.bak".
        /// </summary>
        public class Wildcard : Regex
        {
            public Wildcard(string pattern)
                : base(WildcardToRegex(pattern))
            {
            }

            public Wildcard(string pattern, RegexOptions options)
                : base(WildcardToRegex(pattern), options)
            {
            }

            /// <summary>
            /// Escapes every regex metacharacter first, then turns the escaped \* into .* (any run,
            /// including empty) and \? into . (exactly one character). The ^ and $ anchors force a
            /// whole-string match, so "*.txt" becomes ^.*\.txt$.
            /// </summary>
            public static string WildcardToRegex(string pattern)
            {
                return "^" + Regex.Escape(pattern).
                               Replace(@"\*", ".*").
                               Replace(@"\?", ".")
                               + "$";
            }
        }

        /// <summary>
        /// Same translation as Wildcard.WildcardToRegex, callable without the nested class.
        /// </summary>
        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        }

        #region Version

        /// <summary>
        /// Joins the entry assembly's major and minor versions, each padded to two digits, so
        /// version 3.7 gives "03.07". If reading fails, for example when GetEntryAssembly returns
        /// null because the caller is unmanaged, a message box is shown and finally still joins
        /// what was set, giving ".".
        /// </summary>
        public static string VersionLabel()
        {
            string strReturn = null;
            string strVMajor = "";
            string strVMinor = "";

            try
            {
                strVMajor = Assembly.GetEntryAssembly().GetName().Version.Major.ToString("00");
                strVMinor = Assembly.GetEntryAssembly().GetName().Version.Minor.ToString("00");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                strReturn = strVMajor + "." + strVMinor;
            }
            return strReturn;
        }

        /// <summary>
        /// Joins the entry assembly's build number, padded so that build 5 gives "05", with the
        /// yyyyMMdd write date of the assembly holding this code rather than of the application.
        /// Unlike VersionLabel, it catches no exceptions.
        /// </summary>
        public static string BuildLabel()
        {
            string strReturn = "";
            string strVBuild = "";
            string strFileName = "";

            strVBuild = Assembly.GetEntryAssembly().GetName().Version.Build.ToString("00");
            strFileName = System.Reflection.Assembly.GetExecutingAssembly().Location;

            strReturn = strVBuild + "." + GetApplicationDate(strFileName);
            return strReturn;

        }

        /// <summary>
        /// Uses the file's local last write time; a path that does not exist, or a null one, gives
        /// eight zeros. After an exception, the result is whatever strDate held, which is empty if
        /// nothing was set.
        /// </summary>
        public static string GetApplicationDate(string pstrFileName)
        {
            string strReturn = null;
            string strDate = "";

            try
            {
                if (File.Exists(pstrFileName) == true)
                {
                    strDate = File.GetLastWriteTime(pstrFileName).ToString("yyyyMMdd");
                }
                else
                {
                    strDate = "00000000";
                }
            }
            catch (Exception exc)
            {
                strReturn = strDate;
                MessageBox.Show(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                strReturn = strDate;
            }
            return strReturn;
        }

        #endregion

        /// <summary>
        /// Console demo: prints six sample people unsorted, then those under 25, then sorted by
        /// name and then by age. FindAll returns a new list, so the later in-place sorts do not
        /// reorder filteredPersons.
        /// </summary>
        public static void sortlistOfPeople()
        {
            // List of Person - collection of Person
            List<Person> persons = new List<Person>() {
                new Person(50, "Fred"),
                new Person(30, "John"),
                new Person(26, "Andrew"),
                new Person(24, "Xavier"),
                new Person(5, "Mark"),
                new Person(6, "Cameron") };

            // Writes out all names unsorted
            Console.WriteLine("Unsorted list");
            persons.ForEach(p => Console.WriteLine("{0} {1}", p.age, p.name));

            // people age is less than 25 
            List<Person> filteredPersons = persons.FindAll(p => p.age < 25);
            Console.WriteLine("Age is less than 25");
            filteredPersons.ForEach(p => Console.WriteLine("{0} {1}", p.age, p.name));

            // Sort by Name
            Console.WriteLine("Sorted list, by name");
            // string.CompareTo is culture-sensitive, so the name order follows the current
            // culture's rules.
            persons.Sort((p1, p2) => p1.name.CompareTo(p2.name));
            persons.ForEach(p => Console.WriteLine("{0} {1}", p.age, p.name));

            // Sort ascending using age
            Console.WriteLine("Sorted list, by age");
            persons.Sort((p1, p2) => p1.age.CompareTo(p2.age));
            persons.ForEach(p => Console.WriteLine("{0} {1}", p.age, p.name));
        }


        /// <summary>
        /// Plain holder with public fields that sortlistOfPeople reads directly.
        /// </summary>
        public class Person
        {
            public int age;
            public string name;

            public Person(int age, string name)
            {
                this.age = age;
                this.name = name;
            }
        }

        /// <summary>
        /// Converts the cursor's screen position into the control's client coordinates; the result
        /// is negative or beyond the control's size when the cursor is outside it.
        /// </summary>
        public static Point GetMousePositionInControl(Control pctlControl)
        {
            return pctlControl.PointToClient(Cursor.Position);
        }


    }
}
