using System;
using System.Linq;
using System.IO;
using LADRlib.DataIO;
using LADRlib.MathLib;

namespace LADRlib.Data
{
	//The application part of the project must be able to manage it's non-Data file data (file entries) and the DataSets that are associated with these entries
	//This class encapsulates the other-than-Data parts of a file entry as it is added to the application part of the project.
	[Serializable]
	public class FileEntryMetaData
	{
		public string FileName; //File name only including extension
		public string EntryName; //SubName as listed in the file template.
		public TimePeriod Span;
		public long NumberOfSweeps; //The number of sweeps actually present in the data set corresponding to this entry
		public long MinimumProjectSweep; //The minimum and maximum project sweep numbers in this dataset
		public long MaxiumumProjectSweep;
		public int IndexInDataFile;

		[System.Xml.Serialization.XmlIgnore]
		public string Name
		{
			get
			{
				// A null or empty entry name falls back to the file name without its extension,
				// for example "run3.csv" gives "run3".
				if (EntryName != null && EntryName != "")
				{
					return EntryName;
				}
				else return Path.GetFileNameWithoutExtension(FileName);
			}
		}

		//A fresh FileEntryMetaData is produced whenever a new sub set or entry of data is loaded into the project.
		public FileEntryMetaData(DataFile SourceFile, FileTemplate FileTemplate, DataSet LoadedData)
		{
			//Taking all the appropriate elements from the defining elements
			FileName = System.IO.Path.GetFileName(SourceFile.Filename);
			EntryName = FileTemplate.FileEntryName;
			Span = LoadedData.TimeSpan;
			//Will now use the member method to update from a dataset since the single dataset might be constructed from multple datasets as different LADR machine files are merged together
			NumberOfSweeps = LoadedData.GetNumberOfSweeps();
			MinimumProjectSweep = LoadedData.GetMinimumProjectSweepInDataSet();
			MaxiumumProjectSweep = LoadedData.GetMaximumProjectSweepInDataSet();
			// The index is looked up from the source file using the template, so it only holds for
			// the file the template came from.
			IndexInDataFile = SourceFile.GetFileTemplateIndex(FileTemplate);
		}

		//Returns a complete deep copy of an FileEntryMetaData
		public FileEntryMetaData Clone()
		{
			FileEntryMetaData rval = new FileEntryMetaData();
			rval.FileName = this.FileName;
			rval.EntryName = this.EntryName;
			// A null Span stays null in the copy rather than being cloned.
			if (this.Span != null) rval.Span = this.Span.Clone();
			rval.NumberOfSweeps = this.NumberOfSweeps;
			rval.MinimumProjectSweep = this.MinimumProjectSweep;
			rval.MaxiumumProjectSweep = this.MaxiumumProjectSweep;
			rval.IndexInDataFile = this.IndexInDataFile;
			return rval;
		}

		/// <summary>
		/// Parameterless constructor needed by XML serialization and by Clone, and it leaves every
		/// field at its default.
		/// </summary>
		public FileEntryMetaData()
		{
			//Nothing here
		}
	}
}
