/*
 * Tests the Windows Forms helpers, error formatting, wildcard matching, version labels and a
 * console demo with xUnit. Form tests nest some controls in a panel or group box, so each
 * assertion shows whether a helper reaches nested controls or only direct children. Each form is
 * shown before the helpers run, because WinForms reports Visible as false for any control whose
 * parent is hidden. The visibility assertions depend on that.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Realtime.Common.Toolkit;
using Xunit;

namespace Realtime.Common.Toolkit.Tests
{
    public class UtilityLibraryTests
    {
        #region Windows Forms helpers

        [Fact]
        public void FormHelpers_OnShownForm()
        {
            using (Form lfrmForm = new Form())
            {
                Panel lpnlPanel = new Panel();
                Label llblNested = new Label();
                TextBox ltxtNested = new TextBox { Text = "x" };
                // Both buttons are yellow, so the developer-visibility toggles have a target at
                // the top level and one inside the panel.
                Button lbtnDevTop = new Button { BackColor = Color.Yellow };
                Button lbtnDevNested = new Button { BackColor = Color.Yellow };
                lpnlPanel.Controls.AddRange(new Control[] { llblNested, ltxtNested, lbtnDevNested });
                lfrmForm.Controls.AddRange(new Control[] { lpnlPanel, lbtnDevTop });
                lfrmForm.Show();

                UtilityLibrary.changeControlVisByColour(lfrmForm, Color.Red);
                // The colour reaches a label inside the panel, so this helper descends into child
                // controls.
                Assert.Equal(Color.Red, llblNested.ForeColor);

                // The helper is given the form's top-level collection, yet it still clears the
                // text box nested in the panel.
                UtilityLibrary.ClearTextBoxes(lfrmForm.Controls);
                Assert.Equal("", ltxtNested.Text);

                // The plain toggle flips only the form's direct children: the top button hides and
                // the nested one stays visible.
                UtilityLibrary.ToggleDeveloperVisibility(lfrmForm);
                Assert.False(lbtnDevTop.Visible);
                Assert.True(lbtnDevNested.Visible);

                // The recursive toggle flips every level. The top button comes back on and the
                // nested one goes off.
                UtilityLibrary.ToggleDeveloperVisibilityRecursive(lfrmForm);
                Assert.True(lbtnDevTop.Visible);
                Assert.False(lbtnDevNested.Visible);

                // Calling Off twice still leaves the top button hidden, so it sets visibility
                // instead of flipping it.
                UtilityLibrary.ToggleDeveloperVisibilityOff(lfrmForm);
                UtilityLibrary.ToggleDeveloperVisibilityOff(lfrmForm);
                Assert.False(lbtnDevTop.Visible);

                // ToggleVisibility flips just the one control, turning the nested button back on.
                UtilityLibrary.ToggleVisibility(lbtnDevNested);
                Assert.True(lbtnDevNested.Visible);

                // The cursor is placed at a known client point, so reading it back checks the
                // screen-to-client conversion.
                Cursor.Position = lfrmForm.PointToScreen(new Point(10, 20));
                Assert.Equal(new Point(10, 20), UtilityLibrary.GetMousePositionInControl(lfrmForm));
            }
        }

        [Fact]
        public void SelectAllNone_EnableAllNone_DirectCheckBoxesOnly()
        {
            using (Form lfrmForm = new Form())
            {
                GroupBox lgrpGroup = new GroupBox();
                Panel lpnlInner = new Panel();
                CheckBox lchkDirect = new CheckBox();
                CheckBox lchkInner = new CheckBox();
                lpnlInner.Controls.Add(lchkInner);
                lgrpGroup.Controls.AddRange(new Control[] { lchkDirect, lpnlInner });
                lfrmForm.Controls.Add(lgrpGroup);
                lfrmForm.Show();

                // Both helpers act only on check boxes that are direct children of the container.
                // The one inside the inner panel keeps its defaults: unchecked and enabled.
                UtilityLibrary.SelectAllNone(lgrpGroup, true);
                UtilityLibrary.EnableAllNone(lgrpGroup, false);

                Assert.True(lchkDirect.Checked);
                Assert.False(lchkDirect.Enabled);
                Assert.False(lchkInner.Checked);
                Assert.True(lchkInner.Enabled);
            }
        }

        [Fact]
        public void ComboLoadFromList_SelectsFoundOrFirst()
        {
            using (Form lfrmForm = new Form())
            {
                ComboBox lcboCombo = new ComboBox();
                lfrmForm.Controls.Add(lcboCombo);
                lfrmForm.Show();
                List<string> llstItems = new List<string> { "One", "Two", "Three" };
                string lstrMsg = "unchanged";

                // The selection text is matched ignoring case, so "three" selects Three at index
                // 2. The combo holds the three items, and success leaves the ref message as it
                // was.
                Assert.True(UtilityLibrary.ComboLoadFromList(lcboCombo, llstItems, "three", true, ref lstrMsg));
                Assert.Equal(2, lcboCombo.SelectedIndex);
                Assert.Equal(3, lcboCombo.Items.Count);
                Assert.Equal("unchanged", lstrMsg);

                // An empty selection text falls back to the first item.
                UtilityLibrary.ComboLoadFromList(lcboCombo, llstItems, "", true, ref lstrMsg);
                Assert.Equal(0, lcboCombo.SelectedIndex);

                int lintFound = -1;
                lcboCombo.SelectedIndex = 1;
                // With no match and the flag true, the combo moves from index 1 to the first item.
                Assert.False(UtilityLibrary.ComboSetToFoundText(lcboCombo, "Four", true, ref lintFound));
                Assert.Equal(0, lcboCombo.SelectedIndex);

                // With the flag false, a match only reports its index through the ref argument,
                // and the selection stays at 0.
                Assert.True(UtilityLibrary.ComboSetToFoundText(lcboCombo, "Two", false, ref lintFound));
                Assert.Equal(1, lintFound);
                Assert.Equal(0, lcboCombo.SelectedIndex);
            }
        }

        [Fact]
        public void CheckStateToBoolean_BooleanReverse()
        {
            // Only Checked counts as true; Indeterminate maps to false, like Unchecked.
            Assert.True(UtilityLibrary.CheckStateToBoolean(CheckState.Checked));
            Assert.False(UtilityLibrary.CheckStateToBoolean(CheckState.Indeterminate));
            Assert.False(UtilityLibrary.BooleanReverse(true));
            Assert.True(UtilityLibrary.BooleanReverse(false));
        }

        #endregion
        #region Error text and wildcards

        [Fact]
        public void ErrorMessage_OfThrownException()
        {
            string lstrMessage = "";
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (Exception ex)
            {
                lstrMessage = UtilityLibrary.ErrorMessage(ex, "DoWork", "job.dwg");
            }

            // The text starts with the method name and includes the exception message. It also
            // contains the stack trace, which is why this test's own name appears. It ends with
            // the file name.
            Assert.StartsWith("Method: DoWork", lstrMessage);
            Assert.Contains("Error Message: boom", lstrMessage);
            Assert.Contains("ErrorMessage_OfThrownException", lstrMessage);
            Assert.EndsWith("File Name: job.dwg", lstrMessage);
        }

        [Fact]
        public void Wildcard_MatchesWholeInput()
        {
            UtilityLibrary.Wildcard lwcPattern = new UtilityLibrary.Wildcard("*.t?t");

            // The pattern is anchored at both ends, so trailing text fails. The question mark
            // needs exactly one character, and the dot matches only a literal dot.
            Assert.Matches(lwcPattern, "a.txt");
            Assert.DoesNotMatch(lwcPattern, "a.txt.bak");
            Assert.DoesNotMatch(lwcPattern, "atxt");
            // The conversion escapes the dot, turns the star into .*, and adds the anchors.
            Assert.Equal(@"^a\.b.*$", UtilityLibrary.WildcardToRegex("a.b*"));
        }

        #endregion
        #region Version labels, console demo

        [Fact]
        public void VersionLabel_BuildLabel_FromEntryAssembly()
        {
            Version lverEntry = Assembly.GetEntryAssembly().GetName().Version;
            string lstrDate = File.GetLastWriteTime(typeof(UtilityLibrary).Assembly.Location).ToString("yyyyMMdd");

            // The labels use the entry assembly's version with two-digit fields. The build date is
            // the toolkit assembly's file write time in yyyyMMdd.
            Assert.Equal(lverEntry.Major.ToString("00") + "." + lverEntry.Minor.ToString("00"), UtilityLibrary.VersionLabel());
            Assert.Equal(lverEntry.Build.ToString("00") + "." + lstrDate, UtilityLibrary.BuildLabel());
            // A missing file gives eight zeros instead of a date.
            Assert.Equal("00000000", UtilityLibrary.GetApplicationDate(Path.Combine(Path.GetTempPath(), "no-such-file.dll")));
        }

        [Fact]
        public void SortlistOfPeople_WritesFilteredAndSortedLists()
        {
            TextWriter ltwOut = Console.Out;
            StringWriter lswCapture = new StringWriter();
            // Console output is captured and restored in finally, so an exception in the demo
            // cannot leave later tests writing into the capture.
            Console.SetOut(lswCapture);
            try
            {
                UtilityLibrary.sortlistOfPeople();
            }
            finally
            {
                Console.SetOut(ltwOut);
            }

            // The expected output is four headed blocks with one "age name" line each: the list
            // unchanged, the under-25 entries in their original order, then the list sorted by
            // name and by age.
            string[] lstrExpected = {
                "Unsorted list", "50 Fred", "30 John", "26 Andrew", "24 Xavier", "5 Mark", "6 Cameron",
                "Age is less than 25", "24 Xavier", "5 Mark", "6 Cameron",
                "Sorted list, by name", "26 Andrew", "6 Cameron", "50 Fred", "30 John", "5 Mark", "24 Xavier",
                "Sorted list, by age", "5 Mark", "6 Cameron", "24 Xavier", "26 Andrew", "30 John", "50 Fred" };
            Assert.Equal(string.Join(Environment.NewLine, lstrExpected) + Environment.NewLine, lswCapture.ToString());
        }

        #endregion
    }
}
