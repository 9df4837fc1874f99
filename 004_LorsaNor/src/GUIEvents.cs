/*
 * Defines the delegate and EventArgs pairs that forms use to tell one another about a new sample,
 * zoom ranges, element and mass selections, colours, drags, time-period edits and project or
 * profile changes. Most argument classes are bare field holders that the raiser fills. The
 * time-period arguments also keep their own list of the current periods and can build the list
 * that results from the requested add, edit or delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Chem;
using LADRlib.Plotting;
using System.Windows.Forms;
using LADRlib.LogBook;

namespace LorsaNor
{
	namespace Helpers
	{
		//Just a place to store all of the events that pass information between forms, or events that require notification to other forms.
		public class GUIEvents
		{
			public delegate void DataChartNewSampleSelectedEventHandler(object sender, DataChartNewSampleSelectedEventArgs e);
			public class DataChartNewSampleSelectedEventArgs : EventArgs
			{
				public LogBookEntry SelectedLogBookEntry;

				public DataChartNewSampleSelectedEventArgs(LogBookEntry _SelectedLogBookEntry)
				{
					SelectedLogBookEntry = _SelectedLogBookEntry;
				}
			}

			public delegate void ZoomChangedEventHandler(object sender, ZoomChangedEventArgs e);
			public class ZoomChangedEventArgs : EventArgs
			{
				/// <summary>
				/// Each axis carries its full range, its visible range and a zoom factor side by
				/// side. The class sets none of them, so the raiser must fill all ten fields.
				/// </summary>
				public double AbsoluteMinX, AbsoluteMaxX, ViewMinX, ViewMaxX, ViewZoomFactorX;
				public double AbsoluteMinY, AbsoluteMaxY, ViewMinY, ViewMaxY, ViewZoomFactorY;
			}

			public delegate void ElementSelectionChangedEventHandler(object sender, ElementSelectionChangedEventArgs e);
			public class ElementSelectionChangedEventArgs : EventArgs
			{
				public List<ElementSymbol> CurrentlySelectedElements;
			}

			public delegate void MassSelectionChangedEventHandler(object sender, MassSelectionChangedEventArgs e);
			public class MassSelectionChangedEventArgs : EventArgs
			{
				public List<Isotope> CurrentlyHiLightedMasses;
			}

			public delegate void ColourChosenEventHandler(object sender, ColourChosenEventArgs e);
			public class ColourChosenEventArgs : EventArgs
			{
				public Colour NewColour;
			}

			public delegate void GlobalDragEventHandler(object sender, GlobalDragEventArgs e);
			public class GlobalDragEventArgs : EventArgs
			{
				public double DeltaX;

				public GlobalDragEventArgs(double _DeltaX) { DeltaX = _DeltaX; }
			}

			public enum TimeperiodAction
			{
				Adding, Editing, Deleting
			}

			public delegate void HighlightTimeperiodChangedEventHandler(object sender, HighlightTimeperiodChangedEventArgs e);
			public class HighlightTimeperiodChangedEventArgs : EventArgs
			{
				public List<TimePeriod> CurrentHighlightTimeperiods;
				public TimePeriod NewTimeperiodValue;
				public TimePeriod OldTimeperiodValue;
				public TimeperiodAction Action;

				/// <summary>
				/// Builds a new list from each period's Clone() result rather than keeping the
				/// caller's list. A null list leaves CurrentHighlightTimeperiods null.
				/// NewTimeperiodValue and OldTimeperiodValue are not set here and must be assigned
				/// by the raiser.
				/// </summary>
				public HighlightTimeperiodChangedEventArgs(List<TimePeriod> _CurrentHighlightTimeperiods, TimeperiodAction ThisAction)
				{
					Action = ThisAction;
					if (_CurrentHighlightTimeperiods != null)
					{
						CurrentHighlightTimeperiods = new List<TimePeriod>(_CurrentHighlightTimeperiods.Count);
						foreach (TimePeriod t in _CurrentHighlightTimeperiods)
						{
							CurrentHighlightTimeperiods.Add(t.Clone());
						}
					}
				}
				/// <summary>
				/// Returns a fresh list and leaves CurrentHighlightTimeperiods untouched. Example:
				/// with periods A and B, Action Editing, old value B and new value C, B is removed
				/// by equality, a clone of C is appended, and the list is sorted by TimePeriod's
				/// default ordering. NewTimeperiodValue must be non-null for Adding and Editing.
				/// </summary>
				public List<TimePeriod> MakeUpdatedTimeperiodList()
				{
					List<TimePeriod> TheList = new List<TimePeriod>();
					if (CurrentHighlightTimeperiods != null)
					{
						foreach (TimePeriod t in CurrentHighlightTimeperiods)
						{
							TheList.Add(t.Clone());
						}
					}
					switch (Action)
					{
						case TimeperiodAction.Adding:
							TheList.Add(NewTimeperiodValue.Clone());
							break;
						case TimeperiodAction.Deleting:
							// List.Remove drops only the first element equal to OldTimeperiodValue
							// and does nothing if none matches.
							TheList.Remove(OldTimeperiodValue);
							break;
						case TimeperiodAction.Editing:
							TheList.Remove(OldTimeperiodValue);
							TheList.Add(NewTimeperiodValue.Clone());
							TheList.Sort();
							break;
					}

					return TheList;
				}

				public bool IsDeleting { get { return Action == TimeperiodAction.Deleting; } }
				public bool IsAdding { get { return Action == TimeperiodAction.Adding; } }
				public bool IsEditing { get { return Action == TimeperiodAction.Editing; } }

			}

			public delegate void FormUpdatedProjectAndProfileEventHandler(object sender, NewProjectProfileEventArgs e);
			public class NewProjectProfileEventArgs : EventArgs
			{
				public Project NewProject;
				public Profile NewProfile;
			}
		}
	}
}
