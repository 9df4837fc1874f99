using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using LADRlib.MathLib;

namespace LADRlib.Data
{
	public static class DataPointCloner
	{
		/// <summary>
		/// Produces a full copy of a DataPoint List which can be edited without worry that any edits will propagate back to the base unedited List.
		/// </summary>
		/// <param name="OriginalList"></param>
		/// <returns></returns>
		public static List<DataPoint> Clone(List<DataPoint> OriginalList)
		{
			if (OriginalList == null)
			{
				return null;
			}
			List<DataPoint> rval = new List<DataPoint>(OriginalList.Count);
			for (int i = 0; i < OriginalList.Count; i++)
			{
				// Each point is cloned, so Counts and Extras in the new list are separate objects
				// from the original's.
				rval.Add(OriginalList[i].Clone());
			}
			return rval;
		}
	}

	/// <summary>
	/// Represents a single measured data value (expressed as counts per cycle => Cc) an accompanying time period and an arbitrary number of extras.
	/// User modified indicates whether this data point was subject to user sweep range modification or from mapping data genereated within this program.
	/// </summary>
	[Serializable]
	public class DataPoint : System.IComparable<DataPoint>
	{
		[System.Xml.Serialization.XmlElement(ElementName = "UM")]
		public bool UserModified = false;

		[System.Xml.Serialization.XmlElement(ElementName = "TP")]
		public double TimePoint = 0; //Canonically the center of the dwell time.

		[System.Xml.Serialization.XmlElement(ElementName = "DT")]
		public double DwellTime = 0;

		[System.Xml.Serialization.XmlElement(ElementName = "SN")]
		public long SweepNumber = 0; //Current sweep number as relevant to counting on the declustering proeprties tab

		[System.Xml.Serialization.XmlElement(ElementName = "PSN")]
		public long ProjectSweepNumber = 0; //Total number of sweeps counted since start of first file.
		
		[System.Xml.Serialization.XmlElement(ElementName = "C")]
		public Value Counts = null;

		[System.Xml.Serialization.XmlElement(ElementName = "EXT")]
		public DataPointExtras Extras; //Will often be null
		
		/// <summary>
		/// Writes six fields with a trailing delimiter, so a split in FromSerStr yields an empty
		/// seventh part. Extras are not written and are lost on this round trip.
		/// </summary>
		public string ToSerStr()
		{
			int depth = 0;
			StringBuilder sb = new StringBuilder();

			sb.Append(Util.Serialization.BoolToStr(this.UserModified));
			sb.Append(Util.Serialization.Delim(depth));
			sb.Append(Util.Serialization.DoubleToStr(this.TimePoint));
			sb.Append(Util.Serialization.Delim(depth));
			sb.Append(Util.Serialization.DoubleToStr(this.DwellTime));
			sb.Append(Util.Serialization.Delim(depth));
			sb.Append(Util.Serialization.LongToStr(this.SweepNumber));
			sb.Append(Util.Serialization.Delim(depth));
			sb.Append(Util.Serialization.LongToStr(this.ProjectSweepNumber));
			sb.Append(Util.Serialization.Delim(depth));
			sb.Append(Util.Serialization.ValueToStr(this.Counts, depth));
			sb.Append(Util.Serialization.Delim(depth));

			return sb.ToString();
		}

		public void FromSerStr(string SerStr)
		{
			int depth = 0;
			// StringSplitOptions.None keeps empty parts so field positions stay fixed. The parts
			// are read by position, so the order must match ToSerStr exactly.
			string[] partition = SerStr.Split(new string[] { Util.Serialization.Delim(depth) }, StringSplitOptions.None);

			this.UserModified = Util.Serialization.StrToBool(partition[0]);
			this.TimePoint = Util.Serialization.StrToDouble(partition[1]);
			this.DwellTime = Util.Serialization.StrToDouble(partition[2]);
			this.SweepNumber = Util.Serialization.StrToLong(partition[3]);
			this.ProjectSweepNumber = Util.Serialization.StrToLong(partition[4]);
			this.Counts = Util.Serialization.StrToValue(partition[5], depth);
		}

		/// <summary>
		/// Each field is only written to XML when it differs from its default, which keeps the many
		/// points in a data set compact.
		/// </summary>
		public bool ShouldSerializeUserModified() { return UserModified; }
		public bool ShouldSerializeTimePoint() { return (TimePoint != 0); }
		public bool ShouldSerializeDwellTime() { return (DwellTime != 0); }
		public bool ShouldSerializeSweepNumber() { return (SweepNumber != 0); }
		public bool ShouldSerializeProjectSweepNumber() { return (ProjectSweepNumber != 0); }
		public bool ShouldSerializeCounts() { return (Counts != null); }
		public bool ShouldSerializeExtras() { return (Extras != null); }

		public TimePeriod GetDwellPeriod()
		{
			// The period is centred on TimePoint. For example a TimePoint of 10 and a DwellTime of
			// 0.2 give 9.9 to 10.1.
			return new TimePeriod(this.TimePoint - this.DwellTime / 2, this.TimePoint + this.DwellTime / 2);
		}

		/// <summary>
		/// Gets the CPS value as a raw double. Cannot be laser power normalized.
		/// </summary>
		public double GetCPSdbl()
		{
			// A zero or negative dwell time would make the division meaningless, so all CPS
			// accessors throw instead.
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			return this.Counts.Number / this.DwellTime;
		}

		/// <summary>
		/// Returns the data in this data as CPS. There are no units attached becasue the data point does not otherwise throw around units.
		/// </summary>
		public Value GetCPS()
		{
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			return ValueMath.Divide(this.Counts, new Value(this.DwellTime));
		}

		/// <summary>
		/// Sets the data in this data point from CPS. There are no units attached becasue the data point does not otherwise throw around units.
		/// </summary>
		public void SetCPS(Value value)
		{
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			this.Counts = ValueMath.Multiply(value, new Value(this.DwellTime));
		}

		/// <summary>
		/// Returns the %RSE value for the counts 
		/// </summary>
		/// <returns></returns>
		public double GetCountRateError()
		{
			// This is Poisson counting error as a percentage. For example 100 counts give
			// sqrt(100)/100*100 = 10%. Zero counts divide zero by zero and give NaN.
			return (Math.Sqrt(this.Counts.Number) / this.Counts.Number) * 100;
		}

		/// <summary>
		/// Gets whatever data type is requested
		/// </summary>
		public Value Get(DataPointDataType DataType)
		{
			switch (DataType)
			{
				case DataPointDataType.Counts: return Counts;
				case DataPointDataType.CPS: return GetCPS();
			}
			// Any data type not handled above falls back to raw counts.
			return this.Counts;
		}

		/// <summary>
		/// Sets whatever type of data is present corresponding to theis dataa point. This passes the data to the respective set functions which deinfe the conversions.
		/// </summary>
		public void Set(DataPointDataType DataType, Value value)
		{
			switch (DataType)
			{
				case DataPointDataType.Counts: Counts = value; return;
				case DataPointDataType.CPS: SetCPS(value); return;
			}
			// Any data type not handled above is stored as raw counts.
			Counts = value;
		}

		public DataPoint() { }
		
		/// <summary>
		/// Creates a minimalist data point lacking a counting error and with the specifified raw count number
		/// </summary>
		public DataPoint(double _TimePoint, double _Counts)
		{
			this.TimePoint = _TimePoint;
			this.Counts = new Value(_Counts);
		}

		/// <summary>
		/// Creates a data point using the specified time point and Cc value
		/// </summary>
		public DataPoint(double _TimePoint, Value _Value)
		{
			this.TimePoint = _TimePoint;
			this.Counts = _Value;
		}

		/// <summary>
		/// Creates a data point with a speciifed time point, cc value and counting error.
		/// </summary>
		public DataPoint(double _TimePoint, double _Counts, double _CountsError)
		{
			this.TimePoint = _TimePoint;
			this.Counts = new Value(_Counts, _CountsError);
		}


		/// <summary>
		/// Should be called any time a data view is cleared or modified and also any time the mapping data is cleared. Clears the Extras field if it is empty.
		/// </summary>
		public void AutoClearExtras()
		{
			//Check for an empty extras
			if (Extras != null && !Extras.AnyExtras())
			{
				Extras = null;
			}
		}

		/// <summary>
		/// Clears just the mapping data in the data point (often for the purpose of clearing excess ablation lines not associataed with ablation events).
		/// </summary>
		public void ClearGeometry()
		{
			if (Extras == null)
			{
				return;
			}
			Extras.Mapping = null;
			this.AutoClearExtras();
		}

		/// <summary>
		/// Sets just the Mapping data, but leaves the DataViews member untouched.
		/// </summary>
		public void SetGeometry(double PointX, double PointY, double BeamW, double BeamH, Imaging.Beam PointBeamShape, double ScanSpeed)
		{
			if (this.Extras == null)
			{
				this.Extras = new DataPointExtras();
			}
			if (this.Extras.Mapping == null)
			{
				this.Extras.Mapping = new DataPointExtras_Mapping();
			}
			this.Extras.Mapping.X = PointX;
			this.Extras.Mapping.Y = PointY;
			// The scan length is the distance covered during one dwell. For example a dwell of 0.1
			// at a speed of 50 gives 5.
			this.Extras.Mapping.ScanX = this.DwellTime * ScanSpeed;
			this.Extras.Mapping.BeamWidth = BeamW;
			this.Extras.Mapping.BeamHeight = BeamH;
			// The beam shape is cloned so later edits to the caller's beam do not move this
			// point's geometry.
			this.Extras.Mapping.BeamShape = PointBeamShape.Clone();
		}

		/// <summary>
		/// Gets the data needed to draw an ablation cross when only making projections
		/// </summary>
		public PointF[] GetOnSampleAblationEnvelope()
		{
			if (Extras == null)
			{
				return null;
			}
			if (Extras.Mapping == null)
			{
				return null;
			}

			// Half of the scan length is passed, matching the dwell period that is centred on the
			// point.
			double ScanX = Extras.Mapping.ScanX / 2;
			return Geometry.GetAblationEnvelope(Extras.Mapping.X, Extras.Mapping.Y, Extras.Mapping.BeamWidth, Extras.Mapping.BeamHeight, Extras.Mapping.BeamShape, ScanX);
		}

		/// <summary>
		/// Specifies a data view index and removes the dataview associated with that index. If no other dataviews are present, the data view envelope is set to null.
		/// </summary>
		public void ClearDataView(int ViewIndex)
		{
			if (Extras == null)
			{
				return;
			}
			if (Extras.DataViews == null)
			{
				return;
			}
			Extras.DataViews.Clear(ViewIndex);
			// An emptied view container is dropped, so AutoClearExtras can then drop Extras when
			// mapping is also absent.
			if (!Extras.DataViews.AnyViews())
			{
				Extras.DataViews = null;
			}
			this.AutoClearExtras();
		}

		/// <summary>
		/// Clears all dataviews and takes mapping down with it.
		/// </summary>
		public void ClearAllDataViews()
		{
			if(Extras == null)
			{
				return;
			}
			if (Extras.DataViews == null)
			{
				return;
			}
			Extras.DataViews.Clear();
			Extras.DataViews = null;
			this.AutoClearExtras();
		}

		/// <summary>
		/// Gets the current DataPoint on a modified Data View. This will return the current instance if the Data View is not in effect, otherwise
		/// the Counts value will be modified according to the specified data view and will also have it's view information cleared (since the data point must be fully counting).
		/// Data view off a user modifed data point might just lead to a null data point whereupon the data point would be omitted from being drawn.
		/// </summary>
		public DataPoint GetDataViewDP(int ViewIndex, DataViewOption ViewOptions)
		{
			if (ViewOptions == DataViewOption.Measured)
			{
				return this;
			}
			double NewValue = this.GetCountsDblDV(ViewIndex, ViewOptions);
			// A view that is absent under ViewOnly gives NaN, and callers get null, meaning the
			// point is not drawn.
			if (double.IsNaN(NewValue) | double.IsInfinity(NewValue))
			{
				return null;
			}
			// The clone has its views cleared so the returned point is purely counting and cannot
			// be viewed a second time. Its error is kept from the measured counts.
			DataPoint rval = this.Clone();
			rval.ClearAllDataViews();
			rval.Counts.Number = NewValue;
			return rval;
		}

		/// <summary>
		/// Sets the data view value for the specified data view index
		/// </summary>
		public void SetCountsDblDV(int ViewIndex, double NewValue)
		{
			if (this.Extras == null)
			{
				this.Extras = new DataPointExtras();
			}
			if (Extras.DataViews == null)
			{
				Extras.DataViews = new DataPointExtras_DataViews();
			}
			// Creating Extras and the views on demand keeps points without views at a null Extras.
			Extras.DataViews.Set(ViewIndex, NewValue);
		}	

		public bool AnyViewPresent()
		{
			return (this.Extras != null) && (this.Extras.DataViews != null) && (this.Extras.DataViews.AnyViews());
		}

		/// <summary>
		/// Gets whether a speciifc index is present. If the specified index is &lt; 0, always returns false
		/// </summary>
		public bool ViewPresent(int ViewIndex)
		{
			// A negative index is rejected here before it is used to index DataValuesCounts.
			if (ViewIndex < 0)
			{
				return false;
			}
			return AnyViewPresent() && Extras.DataViews.ViewPresent(ViewIndex);
		}

		/// <summary>
		/// For the specified data view index and specified data view option, returns the value as a double. If the view index is not > 0, Data view options are interpreted as None
		/// because a dataview will neither be present,or appropriate to the option. A Nan value indicates the data view result is undefined.
		/// </summary>
		public double GetCountsDblDV(int ViewIndex, DataViewOption ViewOptions)
		{
			switch (ViewOptions)
			{
				case DataViewOption.Measured:
					return this.Counts.Number;
				// Both prefers the view value and falls back to the measured counts when no view
				// is present at that index.
				case DataViewOption.Both:
					if (ViewPresent(ViewIndex))
					{
						return Extras.DataViews.DataValuesCounts[ViewIndex];
					}
					else
					{
						return this.Counts.Number;
					}
				case DataViewOption.ViewOnly:
					if (ViewPresent(ViewIndex))
					{
						return Extras.DataViews.DataValuesCounts[ViewIndex];
					}
					else
					{
						return double.NaN; //Indicates undefined
					}
			}
			throw new Exception("Unsupported data view option.");
		}

		///<summary>
		/// Gets the counts with the prescribed data view operation. Converts an undefined data view to LADRlib.MathLib.Value in a NaN state.
		/// </summary>
		public Value GetCountsDV(int ViewIndex, DataViewOption ViewOptions)
		{
			return new Value(this.GetCountsDblDV(ViewIndex, ViewOptions));
		}

		/// <summary>
		/// Sets the CPS value for this data point through an active data view.
		/// </summary>
		public void SetCPSDblDV(int ViewIndex, double NewValue)
		{
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			// The CPS value is stored as counts by multiplying by the dwell time. For example 1000
			// CPS over 0.01 gives 10 counts.
			this.SetCountsDblDV(ViewIndex, NewValue * this.DwellTime);
		}

		/// <summary>
		/// Gets the CPS value through the selected data view if present (or not if desired).
		/// </summary>
		public double GetCPSdblDV(int ViewIndex, DataViewOption ViewOptions)
		{
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			return this.GetCountsDblDV(ViewIndex, ViewOptions) / this.DwellTime;
		}

		/// <summary>
		/// Returns the CPS value as a value type.
		/// </summary>
		public Value GetCPSDV(int ViewIndex, DataViewOption ViewOptions)
		{
			if (this.DwellTime <= 0) throw new Exception("Unable to access CPS when DwellTime is zero.");
			return new Value(this.GetCPSdblDV(ViewIndex, ViewOptions));
		}

		#region "Sorting"

		/// <summary>
		/// Compares two data points with respect to the time axis. Used internally to sort dataset lists.
		/// </summary>
		public int CompareTo(DataPoint OtherDataPoint)
		{
			// Points are ordered only by TimePoint, so points with equal times compare as equal
			// whatever their sweep or counts.
			return this.TimePoint.CompareTo(OtherDataPoint.TimePoint);
		}

		/// <summary>
		/// Returns whether the current data point's DwellTime intersects the DwellTime of the other data point
		/// </summary>
		public bool Intersects(DataPoint OtherDataPoint)
		{
			return GetDwellPeriod().Intersects(OtherDataPoint.GetDwellPeriod());
		}

		#endregion

		/// <summary>
		/// Returns a complete deep copy of the current data point.
		/// </summary>
		/// <returns></returns>
		public DataPoint Clone()
		{
			DataPoint rval = new DataPoint();
			rval.Update(this);
			return rval;
		}

		/// <summary>
		/// Updates the current DataPoint from another datapoint
		/// </summary>
		public void Update(DataPoint OtherDP)
		{
			this.UserModified = OtherDP.UserModified;
			this.TimePoint = OtherDP.TimePoint;
			// Counts is dereferenced without a check, so the source point must have Counts set.
			this.Counts = OtherDP.Counts.Clone();
			this.DwellTime = OtherDP.DwellTime;
			this.SweepNumber = OtherDP.SweepNumber;
			this.ProjectSweepNumber = OtherDP.ProjectSweepNumber;
			if (OtherDP.Extras == null)
			{
				this.Extras = null;
			}
			else this.Extras = OtherDP.Extras.Clone();
		}
	}
}
