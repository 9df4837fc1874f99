using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using LADRlib.MathLib;

namespace LADRlib.ActionLog
{
	//////////////////////


	[Serializable]
	public class ActionLog
	{
		/// <summary>
		/// Guards Log for the methods of this class. A clone gets its own lock object.
		/// </summary>
		private readonly object LockingObject = new object();
		//

		public List<ActionLogItem> Log = new List<ActionLogItem>();

		//
		public List<ActionLogItem> GetLog()
		{
			lock (LockingObject)
			{
				return Log;
			}
		}

		//
		public List<ActionLogItem> GetLog(bool IncludeInfo, bool IncludeWarning, bool IncludeError, bool IncludeCriticalError)
		{
			// Returns a new list. Entries at a level outside the four named ones always fall into
			// default and are included whatever the flags say.
			List<ActionLogItem> RetList = new List<ActionLogItem>();
			//
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					switch (Log[i].Level)
					{
						case ErrorLevel.Lv0_Info:
							{
								if (IncludeInfo)
								{
									RetList.Add(Log[i]);
								}
							}
							break;
						case ErrorLevel.Lv1_Warning:
							{
								if (IncludeWarning)
								{
									RetList.Add(Log[i]);
								}
							}
							break;
						case ErrorLevel.Lv2_Error:
							{
								if (IncludeError)
								{
									RetList.Add(Log[i]);
								}
							}
							break;
						case ErrorLevel.Lv3_CriticalError:
							{
								if (IncludeCriticalError)
								{
									RetList.Add(Log[i]);
								}
							}
							break;
						default:
							{
								RetList.Add(Log[i]);
							}
							break;
					}
				}
			}
			return RetList;
		}

		//
		/// <summary>
		/// Clones the log by cloning each of its items.
		/// </summary>
		public ActionLog Clone()
		{
			// Items are cloned while the lock is held, so the copy reflects a single moment.
			ActionLog ReturnAl = new ActionLog();
			//
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					ReturnAl.Log.Add(Log[i].Clone());
				}
			}
			//
			return ReturnAl;
		}

		//
		/// <summary>
		/// Counts log entries at the specified or higher level.
		/// </summary>        
		public int CountAtLevelOrAbove(ErrorLevel LevelToCheck)
		{
			int Count = 0;
			//
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					// Relies on ErrorLevel values rising with severity.
					if (Log[i].Level >= LevelToCheck)
					{
						Count++;
					}
				}
			}
			//
			return Count;
		}

		//
		/// <summary>
		/// Returns all HelpfulMessages at the specified or higher level.
		/// </summary>        
		public List<string> CollateAtLevelOrAbove(ErrorLevel LevelToCheck, int MaxNumToReturn)
		{
			List<string> rv = new List<string>();
			//
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					if (Log[i].Level >= LevelToCheck)
					{
						rv.Add(Log[i].HelpfulMessage);
						// The limit is checked only after an add, so a MaxNumToReturn of zero or
						// less still returns one message if any entry qualifies.
						if (rv.Count >= MaxNumToReturn)
						{
							return rv;
						}
					}
				}
			}
			//
			return rv;
		}

		//
		public void SetAsDisplayed()
		{
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					Log[i].Displayed = true;
				}
			}
		}


		//
		/// <summary>
		/// The easiest way to trigger update to the Action Log GUI, if any.
		/// </summary>
		public void UpdateActionLog()
		{
			ActionLogDispatcher.NotifyUpdate();
		}


		//
		/// <summary>
		/// Adds items from another action log. Does not ask to update the GUI list per item. Will ask to update the ActionLog GUI when UpdateGUIList is set.
		/// </summary>
		public void AddItems(List<ActionLogItem> NewItems, bool ShowDialogues, bool UpdateGUIList, bool FlushingPerThreadPool)
		{
			// Re-adds by level and message only. Each item gets a new index nonce and timestamp,
			// and its calling code, stack trace and flags are not carried over.
			for (int i = 0; i < NewItems.Count; i++)
			{
				// The GUI list is not refreshed per item; at most one refresh is sent after the
				// loop.
				AddNewItem(NewItems[i].Level, NewItems[i].HelpfulMessage, ShowDialogues, false, FlushingPerThreadPool);
			}
			//
			if (UpdateGUIList)
			{
				ActionLogDispatcher.NotifyUpdate();
			}
		}

		/// <summary>
		/// Adds an item to the error message log but holds back visualization if any.
		/// </summary>
		/// <param name="FlushingPerThreadPool">Set to true if this is being called from ActionLog Flush Per Thread Pool. 
		/// When true, we bypass the static ThreadToThreadIndex class since the dictionary may be locked as it may be being run by the periodic updater.</param>
		public ActionLogItem AddNewItem(ErrorLevel Level, string Message, bool FlushingPerThreadPool)
		{
			return AddNewItem(Level, Message, true, false, FlushingPerThreadPool);
		}

		/// <summary>
		/// Adds an item to the error message log.
		/// </summary>
		/// <param name="FlushingPerThreadPool">Set to true if this is being called from ActionLog Flush Per Thread Pool. 
		/// When true, we bypass the static ThreadToThreadIndex class since the dictionary may be locked as it may be being run by the periodic updater.</param>
		public ActionLogItem AddNewItem(ErrorLevel Level, string Message, bool ShowDialogues, bool UpdateGUIList, bool FlushingPerThreadPool)
		{
			//
			ActionLogItem _item = new ActionLogItem(ActionLogNonce.GetNextIndexNonce(), Level, Message);
			//
			if (FlushingPerThreadPool)
			{
				// We are in a "co-operative multitasking" state
				// we can bypass the lock and not being holding anything
				// if we wrote to to the ActionLog for Thread
				Log.Add(_item);
			}
			else
			{
				// Items logged from a thread registered with ActionLogHelper are buffered per
				// thread and reach Log only when that buffer is flushed.
				lock (LockingObject)
				{
					if (ActionLogHelper.IsThreadRegistered(System.Threading.Thread.CurrentThread))
					{
						ActionLogHelper.Add(System.Threading.Thread.CurrentThread, _item);
					}
					else
					{
						Log.Add(_item);
					}
				}
			}
			//
			// Notify to update the GUI if any and if asked
			ActionLogDispatcher.NotifyNewItem(_item, ShowDialogues, UpdateGUIList);
			//
			return _item;
		}

		//
		/// <summary>
		/// Clears the error message log.
		/// </summary>
		public void Clear(bool Notify)
		{
			lock (LockingObject)
			{
				Log.Clear();
			}
			//
			// Enough, notify to clear the GUI if any
			if (Notify)
			{
				ActionLogDispatcher.NotifyUpdate();
			}
		}

		//
		public void SetSource(int Source)
		{
			lock (LockingObject)
			{
				for (int i = 0; i < Log.Count; i++)
				{
					Log[i].LogSource = Source;
				}
			}
		}
	}

	// ====
	
	//
	/// <summary>
	/// An event sent to log forms and other objects to update their displays.
	/// </summary>
	public class NewActionLogItemEventHandlerEventArgs : EventArgs
	{
		public ActionLogItem NewItem;
		public bool UpdateGUIList;
		public bool ShowDialogueBoxes;
		//
		public NewActionLogItemEventHandlerEventArgs(ActionLogItem _NewItem, bool _ShowDialogueBoxes, bool _UpdateGUIList)
		{
			NewItem = _NewItem;
			UpdateGUIList = _UpdateGUIList;
			ShowDialogueBoxes = _ShowDialogueBoxes;
		}
	}

	//////////////////////
    //
    /// <summary>
    /// An individual action log item. Holds information about one entry in the Action Log/Error Log.
    /// </summary>
	[Serializable]
	public class ActionLogItem : IComparable<ActionLogItem>
	{
		[System.Xml.Serialization.XmlIgnore()]
		public int LogSource;
		public ulong IndexNumber;
		public bool Displayed;
		public bool Acknowledged;
		public ErrorLevel Level;
		public DateTime CreationStamp = DateTime.UtcNow;
		public string HelpfulMessage = "";
		public string CallingCode = "";
		public string StackTrace = "";

		//
		[System.Xml.Serialization.XmlIgnore()]
		public DateTime CreationStampLocal
		{
			get
			{				
				// Forcing the Utc kind matters because ToLocalTime treats an Unspecified stamp, as
				// can come back from XML, as already local.
				return DateTime.SpecifyKind(CreationStamp, DateTimeKind.Utc).ToLocalTime();
			}
		}

		//
		[System.Xml.Serialization.XmlIgnore()]
		public string AspectHelpfulMessage
		{
			get
			{
				// Flattens to one line. For example, "a" + NewLine + "   b" becomes "a b".
				return System.Text.RegularExpressions.Regex.Replace(HelpfulMessage.Replace(Environment.NewLine, " "), @"\s+", " ");
			}
		}
		//
		/// <summary>
		/// Clones the item, including calling code and stack trace.
		/// </summary>
		public ActionLogItem Clone()
		{
			// The initializer runs after the constructor, so the original CreationStamp replaces
			// the constructor's UtcNow.
			return new ActionLogItem(IndexNumber, Level, HelpfulMessage)
			{
				LogSource = LogSource,
				CreationStamp = CreationStamp,
				IndexNumber = IndexNumber,
				Displayed = Displayed,
				Acknowledged = Acknowledged,
				HelpfulMessage = HelpfulMessage,
				Level = Level,
				CallingCode = CallingCode,
				StackTrace = StackTrace
			};
		}


		//
		public ActionLogItem(ulong _Index, ErrorLevel _Level, string _Message)
		{
			//
			IndexNumber = _Index;
			//
			CreationStamp = DateTime.UtcNow;
			//
			if (_Level == ErrorLevel.DoNotShowAny)
			{
				// DoNotShowAny is only a filter value and can never be an item's level.
				throw new Exception("Invalid error level.");
			}
			HelpfulMessage = _Message;
			Level = _Level;
		}

		//
		public int CompareTo(ActionLogItem otherItem)
		{
			// Items sort by their index nonce, which follows creation order as the nonce is
			// issued.
			return IndexNumber.CompareTo(otherItem.IndexNumber);
		}

		/// <summary>
		/// The column order must match ToString.
		/// </summary>
		public string HeaderString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("IndexNumber,");
			sb.Append("Level,");
			sb.Append("HelpfulMessage,");
			sb.Append("LogSource,");
			sb.Append("CreationStamp,");
			sb.Append("Displayed,");
			sb.Append("Acknowledged,");
			sb.Append("CallingCode,");
			sb.Append("StackTrace");
			//
			return sb.ToString();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(IndexNumber.ToString() + ",");
			sb.Append(Level.ToString() + ",");
			// Commas and newlines in text fields become underscores so that each item stays one
			// comma-separated row.
			sb.Append((HelpfulMessage.ToString().Replace(',', '_').Replace(Environment.NewLine, "_") + ","));
			sb.Append(LogSource.ToString() + ",");
			sb.Append(CreationStamp.ToString() + ",");
			sb.Append(Displayed.ToString() + ",");
			sb.Append(Acknowledged.ToString() + ",");
			sb.Append((CallingCode.ToString().Replace(',', '_').Replace(Environment.NewLine, "_") + ","));
			sb.Append((StackTrace.ToString().Replace(',', '_').Replace(Environment.NewLine, "_")));
			//
			return sb.ToString();
		}
	}
}
