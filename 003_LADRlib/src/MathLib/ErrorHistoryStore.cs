/*
 * Keeps the history of earlier errors as a flat, XML-serializable list of items linked by parent
 * node IDs, where items whose parent is "ROOT" form the top level. AddBranch grafts a whole error,
 * along with the items of its own history store, into this list. BuildTree turns the links back
 * into nested Error objects by recursing through GetChildren. Clone copies item by item, and
 * equality compares the lists regardless of order by sorting both in place, matching a hash that
 * sums item hashes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LADRlib.MathLib
{
    [System.Serializable]
    public class ErrorHistoryStore : System.IEquatable<ErrorHistoryStore>
    {
        /// <summary>
        /// Error List from Previous levels.
        /// </summary>
        [XmlElement(ElementName = "EHL")]
        public List<ErrorHistoryItem> HistoryItemList;

        public ErrorHistoryStore() { }

        public bool ShouldSerializeErrorHistory()
        {
            return AnyHistory();
        }

        public List<Error> BuildTree()
        {
            // Top-level items carry "ROOT" as their parent ID, so this returns the outermost
            // errors with their subtrees already attached.
            return GetChildren("ROOT");
        }

        /// <summary>
        /// Scans the whole list for each node visited, so rebuilding a tree of n items takes about
        /// n squared comparisons. The parent links must form a tree, since a cycle would recurse
        /// without end. Items whose parent is neither ROOT nor a NodeID present in the list are
        /// never returned.
        /// </summary>
        public List<Error> GetChildren(string ParentNodeID)
        {
            List<Error> Result = new List<Error>();

            if (HistoryItemList == null)
            {
                return Result;
            }

            foreach (ErrorHistoryItem Item1 in HistoryItemList)
            {
                if (Item1.ParentNodeID == ParentNodeID)  // get just the level below
                {
                    Error Err1 = Item1.ToError();

                    // Recursion depth equals the nesting depth of the history.
                    List<Error> ChildList = GetChildren(Item1.NodeID);
                    Err1.SetErrorHistoryTree(ChildList);

                    Result.Add(Err1);
                }
            }

            return Result;
        }

        public void AddBranch(Error OldTopLevelError)
        {
            // The new item gets its own NodeID, under which the grafted children are linked below.
            ErrorHistoryItem EHI = new ErrorHistoryItem(OldTopLevelError);

            if (HistoryItemList == null)
            {
                HistoryItemList = new List<ErrorHistoryItem>();
            }

            // add it and any children
            HistoryItemList.Add(EHI);

            if ((OldTopLevelError.ErrorHistory != null) && (OldTopLevelError.ErrorHistory.HistoryItemList != null))
            {
                foreach (ErrorHistoryItem ChildItem in OldTopLevelError.ErrorHistory.HistoryItemList)
                {
                    // Only the old error's top-level items are re-parented; deeper items keep
                    // their links to node IDs inside the copied branch. Example: items A (parent
                    // ROOT) and B (parent A) become A under the new item and B still under A. The
                    // change is written to the item in the old error's store before the clone is
                    // taken, so that store is altered too.
                    if (ChildItem.ParentNodeID == "ROOT")
                    {
                        ChildItem.ParentNodeID = EHI.NodeID;
                    }

                    ErrorHistoryItem ChildItemClone = ChildItem.Clone();

                    HistoryItemList.Add(ChildItemClone);
                }
            }
        }

        public bool AnyHistory()
        {
            return HistoryItemList != null && HistoryItemList.Count > 0;
        }

        public ErrorHistoryStore Clone()
        {
            ErrorHistoryStore Result = new ErrorHistoryStore();

            // An empty list is not copied, so the clone's list stays null.
            if (AnyHistory())
            {
                Result.HistoryItemList = new List<ErrorHistoryItem>(HistoryItemList.Count);
                foreach (ErrorHistoryItem HistItem in HistoryItemList)
                {
                    Result.HistoryItemList.Add(HistItem.Clone());
                }
            }

            return Result;
        }

        public static bool operator ==(ErrorHistoryStore a, ErrorHistoryStore b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If both are null, return true; if only one is null, return false.
            if (((object)a == null) && ((object)b == null))
            {
                return true;
            }

            if (((object)a != null) && ((object)b == null))
            {
                return false;
            }

            if (((object)a == null) && ((object)b != null))
            {
                return false;
            }

            // Reached only when both operands are non-null.
            return a.StandardEquals(b);
        }

        public static bool operator !=(ErrorHistoryStore a, ErrorHistoryStore b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
            {
                return false;
            }
            else
            {
                ErrorHistoryStore evs = obj as ErrorHistoryStore;
                if ((object)evs == null)
                {
                    return false;
                }

                return StandardEquals(evs);
            }
        }

        public bool Equals(ErrorHistoryStore aEHS)
        {
            if ((object)aEHS == null)
            {
                return false;
            }

            return StandardEquals(aEHS);
        }

        /// <summary>
        /// Combines item hashes regardless of list order. For example, one item with hash 5 gives
        /// 17 + 5 = 22.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;

            if (HistoryItemList != null)
            {
                foreach (ErrorHistoryItem EHI in HistoryItemList)
                {
                    if (EHI != null)
                    {
                        // unchecked lets the sum wrap on overflow. Addition makes the hash
                        // independent of list order, which matches the sorting in StandardEquals.
                        hash = unchecked(hash + EHI.GetHashCode());
                    }
                }
            }
            return hash;
        }

        /// <summary>
        /// Sorts both lists in place with the default comparer, then compares index by index. Order
        /// therefore does not matter, but every equality check reorders the items of both stores.
        /// List.Sort needs ErrorHistoryItem to have a default ordering, or it throws.
        /// </summary>
        private bool StandardEquals(ErrorHistoryStore OtherPR)
        {
            if ((object)OtherPR == null)
            {
                return false;
            }

            // A null list and an empty list count as different here.
            if ((HistoryItemList != null) || (OtherPR.HistoryItemList != null))
            {
                // one or the other is not null
                if ((HistoryItemList == null) && (OtherPR.HistoryItemList != null))
                {
                    return false;
                }

                if ((HistoryItemList != null) && (OtherPR.HistoryItemList == null))
                {
                    return false;
                }

                // Counts are checked before sorting, so lists of different lengths are never
                // reordered.
                if (HistoryItemList.Count != OtherPR.HistoryItemList.Count)
                {
                    return false;
                }

                HistoryItemList.Sort();
                OtherPR.HistoryItemList.Sort();

                //  lists not null and count is the same
                for (int i = 0; i < HistoryItemList.Count; i++)
                {
                    if ((HistoryItemList[i] != null) || (OtherPR.HistoryItemList[i] != null))
                    {
                        if ((HistoryItemList[i] == null) && (OtherPR.HistoryItemList[i] != null))
                        {
                            return false;
                        }

                        if ((HistoryItemList[i] != null) && (OtherPR.HistoryItemList[i] == null))
                        {
                            return false;
                        }

                        if (!HistoryItemList[i].Equals(OtherPR.HistoryItemList[i]))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lets dictionaries and sets use the same order-independent comparison as Equals; two null
        /// references compare equal.
        /// </summary>
        public class EqualityComparer : IEqualityComparer<ErrorHistoryStore>
        {
            public bool Equals(ErrorHistoryStore x, ErrorHistoryStore y)
            {
                if (System.Object.ReferenceEquals(x, y))
                {
                    return true;
                }

                if (((object)x == null) && ((object)y == null))
                {
                    return true;
                }

                if ((object)x == null)
                {
                    return false;
                }

                if ((object)y == null)
                {
                    return false;
                }

                // and now they are both not null
                return x.Equals(y);
            }

            public int GetHashCode(ErrorHistoryStore x)
            {
                return x.GetHashCode();
            }
        }
    }
}
