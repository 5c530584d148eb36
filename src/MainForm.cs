/*
 * Builds a window whose controls write into ScriptContainer as the user edits: AddText and
 * AddCheck attach a setter to each control's change event, so the container holds every edit
 * without an apply step. Zone controls go through EditZone, which changes only the zone selected
 * in zoneBox; ShowZones rebuilds that list from ZoneList, and ShowZone copies the selected zone
 * back into the controls. The file buttons go through Ask, which hands the chosen path to
 * SaveScript, SaveSettings or LoadSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication7
{
    /// <summary>
    /// The main window: edits one MyDefragScriptConntiner and its zones, and saves the script
    /// and the settings.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Replaced as a whole by LoadSettings; the setter lambdas read this field at each call, so
        /// after a load they write into the new container.
        /// </summary>
        public MyDefragScriptConntiner ScriptContainer = new MyDefragScriptConntiner();
        private TextBox volumeBox, whenFinishedBox, nameBox, makeGapBox, includeBox, excludeBox, actionsBox;
        private CheckBox gapFirstBox, ntfsBox, directoryBox, bootBox, programHintBox, useMakeGapBox;
        /// <summary>
        /// Holds the same Zone objects as ScriptContainer.ZoneList, so EditZone changing
        /// SelectedItem changes the zone that gets saved.
        /// </summary>
        private ListBox zoneBox = new ListBox();

        public MainForm()
        {
            Text = "MyDefrag script";
            ClientSize = new Size(640, 500);
            volumeBox = AddText("VolumeSelect", 10, 10, 1, s => ScriptContainer.VolumeBoolean = s);
            whenFinishedBox = AddText("When finished", 10, 40, 1, s => ScriptContainer.WhenFinishedAction = s);
            gapFirstBox = AddCheck("MakeGap at first", 10, 70, b => ScriptContainer.MakeGapatFirst = b);
            ntfsBox = AddCheck("NTFS system files", 140, 70, b => ScriptContainer.NtfsSystemOptimize = b);
            directoryBox = AddCheck("Directories", 270, 70, b => ScriptContainer.DirectoryOptimize = b);
            bootBox = AddCheck("Boot files", 400, 70, b => ScriptContainer.BootOptimize = b);
            programHintBox = AddCheck("Program hints", 530, 70, b => ScriptContainer.ProgramHintOptimize = b);

            // zones
            zoneBox.Location = new Point(10, 100);
            zoneBox.Size = new Size(140, 330);
            zoneBox.DisplayMember = "FirendlyName";
            zoneBox.SelectedIndexChanged += delegate { ShowZone(); };
            Controls.Add(zoneBox);
            // Selecting the new last item raises SelectedIndexChanged, so ShowZone fills the zone
            // controls with the new zone's defaults.
            AddButton("Add", 10, 435, delegate
            {
                ScriptContainer.ZoneList.Add(new Zone());
                ShowZones();
                zoneBox.SelectedIndex = zoneBox.Items.Count - 1;
            });
            AddButton("Remove", 120, 435, delegate
            {
                if (zoneBox.SelectedItem != null)
                {
                    ScriptContainer.ZoneList.Remove((Zone)zoneBox.SelectedItem);
                    // Rebuilding the list clears the selection, so the zone controls fall back to
                    // a new zone's defaults.
                    ShowZones();
                }
            });
            // Each zone setter goes through EditZone, so typing while no zone is selected changes
            // nothing.
            nameBox = AddText("Name", 160, 100, 1, s => EditZone(z => z.FirendlyName = s));
            makeGapBox = AddText("MakeGap", 160, 130, 1, s => EditZone(z => z.MakeGap = s));
            useMakeGapBox = AddCheck("Use MakeGap after the zone", 260, 160, b => EditZone(z => z.UseMakeGap = b));
            includeBox = AddText("Include", 160, 190, 5, s => EditZone(z => z.IncludeScript = s));
            excludeBox = AddText("Exclude", 160, 270, 5, s => EditZone(z => z.ExcludeScript = s));
            actionsBox = AddText("File actions", 160, 350, 5, s => EditZone(z => z.FileActions = s));

            // files
            AddButton("Save script...", 300, 465, delegate { Ask(new SaveFileDialog(), "MyDefrag script|*.MyD", SaveScript); });
            AddButton("Save settings...", 410, 465, delegate { Ask(new SaveFileDialog(), "Settings|*.xml", SaveSettings); });
            AddButton("Load settings...", 520, 465, delegate { Ask(new OpenFileDialog(), "Settings|*.xml", LoadSettings); });
        }

        public void SaveScript(String filename)
        {
            ScriptContainer.SaveToMyDefragScript(filename);
        }

        public void SaveSettings(String filename)
        {
            ScriptContainer.SaveToXMLFile(filename);
        }

        public void LoadSettings(String filename)
        {
            // Setting Text or Checked below raises the change handlers, which write each shown
            // value back into this new container; the values are the same ones, so loading leaves
            // it unchanged.
            ScriptContainer = MyDefragScriptConntiner.LoadFromXMLFile(filename);
            volumeBox.Text = ScriptContainer.VolumeBoolean;
            whenFinishedBox.Text = ScriptContainer.WhenFinishedAction;
            gapFirstBox.Checked = ScriptContainer.MakeGapatFirst;
            ntfsBox.Checked = ScriptContainer.NtfsSystemOptimize;
            directoryBox.Checked = ScriptContainer.DirectoryOptimize;
            bootBox.Checked = ScriptContainer.BootOptimize;
            programHintBox.Checked = ScriptContainer.ProgramHintOptimize;
            // Refreshes the zone list from the loaded container; no zone is selected afterwards,
            // so the zone controls show defaults.
            ShowZones();
        }

        private void Ask(FileDialog dialog, String filter, Action<String> action)
        {
            using (dialog)
            {
                dialog.Filter = filter;
                // Only an OK result runs the action; cancelling leaves the form and container
                // untouched.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    action(dialog.FileName);
                }
            }
        }

        private void ShowZones()
        {
            zoneBox.Items.Clear();
            zoneBox.Items.AddRange(ScriptContainer.ZoneList.ToArray());
            ShowZone();
        }

        // fills the zone's controls; with no zone selected they show a new zone's defaults and edits go nowhere
        private void ShowZone()
        {
            Zone zone = zoneBox.SelectedItem as Zone ?? new Zone();
            nameBox.Text = zone.FirendlyName;
            makeGapBox.Text = zone.MakeGap;
            useMakeGapBox.Checked = zone.UseMakeGap;
            includeBox.Text = zone.IncludeScript;
            excludeBox.Text = zone.ExcludeScript;
            actionsBox.Text = zone.FileActions;
        }

        private void EditZone(Action<Zone> edit)
        {
            // With no selection, SelectedItem is null and the edit is dropped, which also covers
            // ShowZone filling the controls while nothing is selected.
            Zone zone = zoneBox.SelectedItem as Zone;
            if (zone != null)
            {
                edit(zone);
                // shows a new name in the list
                zoneBox.Items[zoneBox.SelectedIndex] = zone;
            }
        }

        private TextBox AddText(String label, int x, int y, int lines, Action<String> set)
        {
            // The label sits 3 pixels lower than its box, and the box sits 100 pixels to its
            // right.
            Controls.Add(new Label { Text = label, Location = new Point(x, y + 3), AutoSize = true });
            TextBox box = new TextBox { Location = new Point(x + 100, y), Width = 370, Multiline = lines > 1, AcceptsReturn = true };
            // Height is 15 pixels per line, e.g. 5 lines give 75, so Include at y 190 ends at 265,
            // just above Exclude at 270.
            box.Height = lines * 15;
            box.TextChanged += delegate { set(box.Text); };
            Controls.Add(box);
            return box;
        }

        private CheckBox AddCheck(String text, int x, int y, Action<Boolean> set)
        {
            CheckBox box = new CheckBox { Text = text, Location = new Point(x, y), AutoSize = true };
            box.CheckedChanged += delegate { set(box.Checked); };
            Controls.Add(box);
            return box;
        }

        private void AddButton(String text, int x, int y, EventHandler click)
        {
            Button button = new Button { Text = text, Location = new Point(x, y), Width = 105 };
            button.Click += click;
            Controls.Add(button);
        }
    }
}
