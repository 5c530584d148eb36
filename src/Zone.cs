/*
 * Represents one file-selection zone of the generated script and renders it as text through
 * ToString. The output has a FileSelect with a negated exclude group and an include group, then
 * the action lines, FileEnd, and an optional gap command. The multi-line properties are split on
 * Environment.NewLine, and each non-empty line becomes one indented script line.
 */
using System;
using System.Text;

namespace WindowsFormsApplication7
{
    public class Zone
    {
        public String FirendlyName { get; set; }
        public String IncludeScript { get; set; }
        public String ExcludeScript { get; set; }
        public String FileActions { get; set; }
        public String MakeGap { get; set; }
        public Boolean UseMakeGap { get; set; }

        /// <summary>
        /// New zones start with empty scripts, and their gap command exists but is switched off.
        /// </summary>
        public Zone()
        {
            FirendlyName = "ZoneName";
            IncludeScript = "";
            ExcludeScript = ""; 
            FileActions = "";
            MakeGap = "MakeGap(ZoneBegin + VolumeFree * 0.01) # more.. DoNotVacate";
            UseMakeGap = false;
        }

        private String TabIndent(int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                sb.Append("\t");
            }
            return sb.ToString();
        }

        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(TabIndent(1) + "#");
            sb.AppendLine(TabIndent(1) + "#" + FirendlyName);
            sb.AppendLine(TabIndent(1) + "#");
            // FileSelect
            sb.AppendLine(TabIndent(1) + "FileSelect");

            // not(exclude)
            sb.AppendLine(TabIndent(2) + "not (");
            // The always-false condition keeps the parentheses from being empty when ExcludeScript
            // has no lines.
            sb.AppendLine(TabIndent(3) + "(Directory(yes) and Directory(no)) # noop");
            // Blank lines are dropped and each entry is trimmed, e.g. "a" + NewLine + NewLine + "
            // b" yields "a" and "b", each indented three tabs.
            String[] excludes = ExcludeScript.Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var entry in excludes)
            {
                sb.AppendLine(TabIndent(3) + entry.Trim());
            }
            // and(include)
            sb.AppendLine(TabIndent(2) + ") and(");
            // Same placeholder as the exclude group, so the include parentheses are never empty.
            sb.AppendLine(TabIndent(3) + "(Directory(yes) and Directory(no)) # noop");
            String[] includes = IncludeScript.Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var entry in includes)
            {
                sb.AppendLine(TabIndent(3) + entry.Trim());
            }
            sb.AppendLine(TabIndent(2) + ")");
            // FileActions
            sb.AppendLine(TabIndent(1) + "FileActions");
            // Actions
            String[] fileactions = FileActions.Split(new String[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Action lines are not trimmed, so their own leading whitespace is kept after the two
            // tabs.
            foreach (var entry in fileactions)
            {
                sb.AppendLine(TabIndent(2) + entry);
            }
            // FileEnd
            sb.AppendLine(TabIndent(1) + "FileEnd");
            // Emits a tab-only line between FileEnd and the optional gap.
            sb.AppendLine(TabIndent(1));
            // after gap!
            if (UseMakeGap) {
                // The gap command is inserted verbatim, after the file block.
                sb.AppendLine(TabIndent(1) + MakeGap);
            }
            sb.AppendLine("");
            return sb.ToString();
        }
    }
}
