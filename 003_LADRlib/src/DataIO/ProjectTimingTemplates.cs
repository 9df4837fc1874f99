/*
 * Holds a project's timing templates in one list and looks them up by UniqueName with linear
 * scans. LazyAdd and UpdateName keep names distinct by testing CheckName before adding or
 * renaming, while the public list itself enforces nothing. Removal collects the matching positions
 * first and then deletes them in one helper call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO.Compression;
using LADRlib.Chem;

namespace LADRlib.DataIO
{
    [Serializable()]
    public class ProjectTimingTemplates
    {
        public List<TimingTemplate> TimingTemplates = new List<TimingTemplate>();

        public ProjectTimingTemplates()
        {


        }


        public ProjectTimingTemplates Clone()
        {
            ProjectTimingTemplates TempPTT = new ProjectTimingTemplates();

            foreach (TimingTemplate tt in this.TimingTemplates)
            {
                TempPTT.TimingTemplates.Add(tt.Clone());
            }

            return TempPTT;

        }

        /// <summary>
        /// Returns the first template whose name is exactly equal (case-sensitive string equality),
        /// or null.
        /// </summary>
        public TimingTemplate GetTemplateByName(string Name)
        {
            foreach (TimingTemplate cTimingTemplate in TimingTemplates)
            {
                if (cTimingTemplate.UniqueName == Name)
                {
                    return cTimingTemplate;
                }
            }
            return null;
        }

        /// <summary>
        /// Output is aligned with Names: one slot per name, null where no template matches, and a
        /// repeated name yields the same instance twice.
        /// </summary>
        public List<TimingTemplate> GetTemplatesByListOfNames(List<string> Names)
        {
            List<TimingTemplate> OutputList = new List<TimingTemplate>(Names.Count);

            foreach (string name in Names)
            {
                OutputList.Add(GetTemplateByName(name));
            }
            return OutputList;
        }

        public void RemoveTemplate(string Name)
        {
            RemoveTemplates(new List<string> { Name });
        }

        /// <summary>
        /// Positions are gathered in ascending order before anything is removed, so indices stay
        /// valid during the scan. Every template whose name appears in Names is removed, including
        /// several that share one name.
        /// </summary>
        public void RemoveTemplates(List<string> Names)
        {
            List<int> Indices = new List<int>();

            for (int i = 0; i < TimingTemplates.Count; i++)
            {
                if (Names.Contains(TimingTemplates[i].UniqueName))
                {
                    Indices.Add(i);
                }
            }

            if (Indices.Count > 0)
            {
                LADRlib.Util.GeneralHelpers.RemoveIndices<TimingTemplate>(ref TimingTemplates, Indices);
            }
        }

        /// <summary>
        /// Keeps the given name when it is free; otherwise tries Name_1, Name_2 and so on. With Run
        /// and Run_1 taken, the template becomes Run_2. UniqueName is rewritten in place and the
        /// final name is returned. An empty name becomes _1, and a search past 10000 throws before
        /// anything is added.
        /// </summary>
        public string LazyAdd(TimingTemplate NewTemplate)
        {
            if (CheckName(NewTemplate.UniqueName))
            {
                TimingTemplates.Add(NewTemplate);
                return NewTemplate.UniqueName;
            }

            int Counter = 1;

            while (!(CheckName(NewTemplate.UniqueName + "_" + Counter.ToString())))
            {
                Counter++;

                if (Counter > 10000)
                {
                    throw new Exception("Counter reached 10000 when trying to determine unique name.");
                }
            }

            NewTemplate.UniqueName = NewTemplate.UniqueName + "_" + Counter.ToString();

            TimingTemplates.Add(NewTemplate);

            return NewTemplate.UniqueName;
        }

        /// <summary>
        /// False for an empty or null name, or one already in use. Renaming to the same name
        /// succeeds without touching anything. An OldName that no template has gives false.
        /// </summary>
        public bool UpdateName(string OldName, string NewName)
        {
            if (NewName == "" | NewName == null)
            {
                return false;
            }

            // Checked before CheckName, which would otherwise report the template's own current
            // name as taken.
            if (OldName == NewName)
            {
                return true;
            }

            if (!(CheckName(NewName)))
            {
                return false;
            }

            // The name check runs before this lookup, so both a missing OldName and a taken
            // NewName give false.
            TimingTemplate cTT = GetTemplateByName(OldName);
            if (cTT == null)
            {
                return false;
            }
            cTT.UniqueName = NewName;

            return true;
        }

        /// <summary>
        /// Variant for renaming: the template currently named OldName is ignored. With templates A
        /// and B, CheckName("A", "A") is true and CheckName("B", "A") is false. Null and empty
        /// proposals are rejected.
        /// </summary>
        public bool CheckName(string ProposedName, string OldName)
        {
            if (ProposedName == "" | ProposedName == null)
            {
                return false;
            }

            foreach (TimingTemplate cTimingTemplate in TimingTemplates)
            {
                if (cTimingTemplate.UniqueName != OldName)
                {//need to skip over the old name, then see if the new name is free
                    if (cTimingTemplate.UniqueName == ProposedName)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool CheckName(string ProposedName)
        {
            if (ProposedName == "")
            {
                return false;
            }

            foreach (TimingTemplate cTimingTemplate in TimingTemplates)
            {
                if (cTimingTemplate.UniqueName == ProposedName)
                {
                    return false;
                }
            }

            return true;
        }

    }
}
