/*
 * Checks MyDefragScriptConntiner and Zone output through temporary files, mostly from one Sample
 * container with two zones and some switches on. The tests cover which blocks a saved script holds
 * and their order, the exact layout of one zone block, an XML round trip, and that MainForm saves
 * loaded settings unchanged.
 */
using System;
using System.IO;
using Xunit;

namespace WindowsFormsApplication7
{
    public class ScriptTests
    {
        /// <summary>
        /// Expected text is built with the platform line ending.
        /// </summary>
        private static String NL = Environment.NewLine;

        private static MyDefragScriptConntiner Sample()
        {
            MyDefragScriptConntiner container = new MyDefragScriptConntiner();
            container.VolumeBoolean = "Removable(no)";
            container.WhenFinishedAction = "Exit";
            container.MakeGapatFirst = true;
            container.DirectoryOptimize = true;
            // NtfsSystemOptimize and BootOptimize stay false, which the first test relies on for
            // its DoesNotContain checks.
            container.ProgramHintOptimize = true;
            container.ZoneList.Add(new Zone { FirendlyName = "First", IncludeScript = "Filename('*.a')" + NL + "or Filename('*.b')", FileActions = "FastFill()" });
            container.ZoneList.Add(new Zone { FirendlyName = "Second", ExcludeScript = "Size(0,10)", UseMakeGap = true });
            return container;
        }

        [Fact]
        public void SavedScriptHoldsTheSwitchedOnBlocksThenTheZones()
        {
            MyDefragScriptConntiner container = Sample();
            String file = Path.GetTempFileName();
            // Filling the file with 5000 characters first means the equality check below fails if
            // saving leaves old text after the script.
            File.WriteAllText(file, new String('x', 5000));
            container.SaveToMyDefragScript(file);
            String script = File.ReadAllText(file);

            Assert.Equal(container.CreateScript(), script);
            Assert.Contains("VolumeSelect" + NL + "\tRemovable(no)" + NL + "VolumeActions" + NL, script);
            Assert.Contains("MakeGap(RoundUp(VolumeUsed * 0.3", script);
            Assert.Contains("# Directories", script);
            Assert.DoesNotContain("SelectNtfsSystemFiles", script);
            Assert.DoesNotContain("ImportListFromBootOptimize()", script);
            // Switch blocks come before the zones, and zones keep their ZoneList order.
            Assert.True(script.IndexOf("SortByName(Ascending)") < script.IndexOf("#First"));
            Assert.True(script.IndexOf("#First") < script.IndexOf("#Second"));
            Assert.EndsWith(NL + "VolumeEnd" + NL, script);
        }

        [Fact]
        public void ZoneBlockTrimsSelectionsKeepsActionsAndGapsOnlyWhenAsked()
        {
            // Padding and a blank line test trimming: selection lines come out trimmed with the
            // blank dropped, while the actions keep their leading spaces.
            Zone zone = new Zone { FirendlyName = "Z", IncludeScript = "  inc1 " + NL + NL + "inc2", ExcludeScript = " exc ", FileActions = "  act" };
            String block = zone.ToString();
            // This line opens both groups, ahead of the user's lines.
            String noop = "\t\t\t(Directory(yes) and Directory(no)) # noop" + NL;

            Assert.Contains("\tFileSelect" + NL + "\t\tnot (" + NL + noop + "\t\t\texc" + NL + "\t\t) and(" + NL + noop
                + "\t\t\tinc1" + NL + "\t\t\tinc2" + NL + "\t\t)" + NL + "\tFileActions" + NL + "\t\t  act" + NL + "\tFileEnd" + NL, block);
            Assert.DoesNotContain("MakeGap", block);
            zone.UseMakeGap = true;
            // Setting UseMakeGap adds the zone's MakeGap text as its own indented line.
            Assert.Contains("\t" + zone.MakeGap + NL, zone.ToString());
        }

        [Fact]
        public void SettingsComeBackFromXmlAndAMissingFileThrows()
        {
            MyDefragScriptConntiner container = Sample();
            String file = Path.GetTempFileName();
            container.SaveToXMLFile(file);
            MyDefragScriptConntiner loaded = MyDefragScriptConntiner.LoadFromXMLFile(file);

            Assert.Equal("Exit", loaded.WhenFinishedAction);
            Assert.True(loaded.ProgramHintOptimize);
            Assert.Equal(2, loaded.ZoneList.Count);
            Assert.Equal(container.ZoneList[0].IncludeScript, loaded.ZoneList[0].IncludeScript);
            Assert.Equal(container.CreateScript(), loaded.CreateScript());
            // A missing settings file surfaces as FileNotFoundException rather than an empty
            // container.
            Assert.Throws<FileNotFoundException>(() => MyDefragScriptConntiner.LoadFromXMLFile(file + ".missing"));
        }

        [Fact]
        public void WindowSavesWhatItLoaded()
        {
            String settings = Path.GetTempFileName(), saved = Path.GetTempFileName(), script = Path.GetTempFileName();
            Sample().SaveToXMLFile(settings);
            using (MainForm form = new MainForm())
            {
                form.LoadSettings(settings);
                form.SaveSettings(saved);
                form.SaveScript(script);
            }
            // Identical XML shows that filling the controls on load wrote no changed value back
            // through their change handlers.
            Assert.Equal(File.ReadAllText(settings), File.ReadAllText(saved));
            Assert.Equal(Sample().CreateScript(), File.ReadAllText(script));
        }
    }
}
