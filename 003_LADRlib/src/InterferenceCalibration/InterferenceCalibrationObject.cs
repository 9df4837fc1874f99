/*
 * Serializable interference calibration records, each identified only by a generated string key
 * prefixed "ICAL_", plus a container that deep-copies its list of records.
 */
using System;
using System.Collections.Generic;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Util;

namespace LADRlib.InterferenceCalibration
{
    [Serializable()]
    public class InterferenceCalibrationObject
    {
        public string UniqueHashCode;
        
        public InterferenceCalibrationObject Clone()
        {
            // The constructor generates a new key, which is then overwritten with this key, so the
            // copy keeps the same identity.
            InterferenceCalibrationObject Ret = new InterferenceCalibrationObject();
            Ret.UniqueHashCode = UniqueHashCode;
            return Ret;
        }

        public InterferenceCalibrationObject()
        {
            UniqueHashCode = "ICAL_" + Tools.GenerateUniqueHashCode();
        }
    }

    [Serializable()]
    public class InterferenceCalibrations
    {
        public List<InterferenceCalibrationObject> InterferenceCalibrationList = new List<InterferenceCalibrationObject>();
        
        public InterferenceCalibrations Clone()
        {
            InterferenceCalibrations Ret = new InterferenceCalibrations();
            // A null list is replaced on the source object itself before copying, so in that case
            // Clone also changes this instance.
            if (InterferenceCalibrationList == null)
                InterferenceCalibrationList = new List<InterferenceCalibrationObject>();
            foreach (var a in InterferenceCalibrationList)
                Ret.InterferenceCalibrationList.Add(a.Clone());

            return Ret;
        }
    }
}
