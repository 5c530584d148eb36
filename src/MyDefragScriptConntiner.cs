/*
 * Holds the defragmentation options and an ordered list of zones, saves and loads them as XML with
 * XmlSerializer, and renders them as script text. CreateScript writes a comment header, a
 * VolumeSelect block holding VolumeBoolean verbatim, then a VolumeActions section. That section
 * holds a fixed block for each enabled flag in a set order: gap, NTFS system files, directories,
 * boot files. Each zone's rendering follows in list order, and then VolumeEnd.
 * SaveToMyDefragScript writes that same text to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;
namespace WindowsFormsApplication7
{
    public class MyDefragScriptConntiner
    {
        public Boolean MakeGapatFirst;
        public Boolean NtfsSystemOptimize;
        public Boolean DirectoryOptimize;
        public Boolean BootOptimize;
        public Boolean ProgramHintOptimize;
        public String WhenFinishedAction;
        public String VolumeBoolean;

        /// <summary>
        /// FileMode.Create replaces any existing file; the public fields, including ZoneList and
        /// each Zone's public properties, are written.
        /// </summary>
        public void SaveToXMLFile(String filename)
        {
            using (FileStream writer = new FileStream(filename, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MyDefragScriptConntiner));
                serializer.Serialize(writer, this);
            }
        }

        /// <summary>
        /// FileMode.Open throws if the file does not exist; the result is a new instance, not this
        /// object's state.
        /// </summary>
        public static MyDefragScriptConntiner LoadFromXMLFile(String filename)
        {
            using (FileStream reader = new FileStream(filename, FileMode.Open))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MyDefragScriptConntiner));
                return (MyDefragScriptConntiner)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Zones are emitted after all flag blocks, in list order; an empty list adds no zone
        /// blocks.
        /// </summary>
        public List<Zone> ZoneList = new List<Zone>();
        
        /// <summary>
        /// Returns count tab characters, e.g. 2 gives two tabs; zero or a negative count gives an
        /// empty string.
        /// </summary>
        private String TabIndent(int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                sb.Append("\t");
            }
            return sb.ToString();
        }

        public String CreateScript()
        {
            // volumeSelect
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("#");
            sb.AppendLine("# ");
            sb.AppendLine("#");
            sb.AppendLine("");

            sb.AppendLine("VolumeSelect");
            // If VolumeBoolean is null, this emits a line holding only a tab.
            sb.AppendLine(TabIndent(1) + VolumeBoolean);

            sb.AppendLine("VolumeActions");
            // start value.
            if (MakeGapatFirst)
            {
                // The verbatim text starts with a line break, so each flag block is preceded by a
                // blank line.
                sb.AppendLine(@"
	# Place files at 30% into the data on the disk
	MakeGap(RoundUp(VolumeUsed * 0.3,VolumeSize * 0.01), DoNotVacate)");
            }

            // NtfsSystemOptimize
            if (NtfsSystemOptimize)
            {
                // The tab prefix lands on the empty first line of the verbatim text, so it only
                // adds a tab-only line before the block.
                sb.AppendLine(TabIndent(1) + @"
	# Place the MFT and some other special NTFS files
	FileSelect
		SelectNtfsSystemFiles(yes)
	FileActions
		PlaceNtfsSystemFiles(Ascending,MftSize * 0.1)
	FileEnd");
            }
            
            // DirectoyOptimize
            if (DirectoryOptimize)
            {
                sb.AppendLine(TabIndent(1) + @"
	# Directories
	FileSelect
		Directory(yes)
	FileActions
		SortByName(Ascending)
	FileEnd");
            }
            
            // BootOptimize
            if (BootOptimize)
            {
                sb.AppendLine(TabIndent(1) + @"
	#Place files at the beginning of the disk
	MakeGap(0)

	# files used when booting, and a gap
	FileSelect
		ImportListFromBootOptimize()
	FileActions
		Defragment(Fast)
		FastFill()
		AddGap(RoundUp(ZoneEnd,VolumeFree * 0.01))
	FileEnd");
            }

            // Each zone's text already ends with a blank line, and AppendLine adds one more line
            // break after it.
            foreach (var zone in ZoneList)
            {
                sb.AppendLine(zone.ToString());
            }
            
            sb.AppendLine("VolumeEnd");
            return sb.ToString();
        }

        /// <summary>
        /// Writes the same text CreateScript returns, overwriting any existing file.
        /// </summary>
        public void SaveToMyDefragScript(String filename)
        {
            using (StreamWriter writer = new StreamWriter(filename))
            {
                writer.Write(CreateScript());
            }
        }


    }
}
