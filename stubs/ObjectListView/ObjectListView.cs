// Stands in for ObjectListView of the ObjectListView library (namespace BrightIdeasSoftware): a details
// ListView that shows one row per model object, with columns (OLVColumn) that read their cells from the
// objects, selection by model object, sorting by header click, formatting events and cell editing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public partial class ObjectListView : ListView, ISupportInitialize
    {
        public enum CellEditActivateMode
        {
            None,
            SingleClick,
            DoubleClick
        }

        public enum ColumnSelectBehaviour
        {
            None
        }

        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();
        private IEnumerable sourceObjects;
        private List<object> modelObjects = new List<object>();
        private readonly Dictionary<int, OLVListItem> virtualItems = new Dictionary<int, OLVListItem>();
        private OLVColumn ownSortColumn;
        private SortOrder ownSortOrder;
        private int selectionUpdateDepth;
        private bool selectionEventPending;
        private List<object> lastSelection = new List<object>();

        public ObjectListView()
        {
            OwnerDraw = true;
            DoubleBuffered = true;
            View = View.Details;
        }

        #region Events

        /// <summary>Raised once the selection has changed (at once for changes made in code).</summary>
        public event EventHandler SelectionChanged;
        public event EventHandler<FormatRowEventArgs> FormatRow;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event EventHandler<BeforeSortingEventArgs> BeforeSorting;
        public event EventHandler<AfterSortingEventArgs> AfterSorting;

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }

        protected virtual void OnFormatRow(FormatRowEventArgs args)
        {
            FormatRow?.Invoke(this, args);
        }

        protected virtual void OnFormatCell(FormatCellEventArgs args)
        {
            FormatCell?.Invoke(this, args);
        }

        #endregion

        #region Properties

        /// <summary>Every column, shown or not; RebuildColumns shows those with IsVisible.</summary>
        public List<OLVColumn> AllColumns { get { return allColumns; } }

        /// <summary>The model objects in display order.</summary>
        public IEnumerable Objects
        {
            get { return modelObjects; }
        }

        public bool UseAlternatingBackColors { get; set; }
        public Color AlternateRowBackColor { get; set; } = Color.Empty;
        public Color AlternateRowBackColorOrDefault
        {
            get { return AlternateRowBackColor.IsEmpty ? Color.FromArgb(240, 240, 240) : AlternateRowBackColor; }
        }
        /// <summary>FormatCell is raised for every cell only while this is set.</summary>
        public bool UseCellFormatEvents { get; set; }
        public RowFormatterDelegate RowFormatter { get; set; }
        /// <summary>Selected rows are tinted instead of filled with the highlight colour.</summary>
        public bool UseTranslucentSelection { get; set; }
        public Color HighlightBackgroundColor { get; set; } = Color.Empty;
        public Color HighlightForegroundColor { get; set; } = Color.Empty;
        /// <summary>Drawn over each selected row in place of the highlight colour.</summary>
        public IDecoration SelectedRowDecoration { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public Rectangle? CellPadding { get; set; }
        public CellToolTipGetterDelegate CellToolTipGetter { get; set; }

        /// <summary>Each row has a check box in its first column.</summary>
        public new bool CheckBoxes { get; set; }
        /// <summary>Aspect holding the row check box, used when BooleanCheckStateGetter is null.</summary>
        public string CheckedAspectName { get; set; }
        public BooleanCheckStateGetterDelegate BooleanCheckStateGetter { get; set; }
        public BooleanCheckStatePutterDelegate BooleanCheckStatePutter { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        public OLVColumn PrimarySortColumn { get; set; }
        public SortOrder PrimarySortOrder { get; set; }
        public OLVColumn SecondarySortColumn { get; set; }
        /// <summary>Orders the rows by the first column; kept from the ListView, whose own sorting would part rows from their objects.</summary>
        public new SortOrder Sorting { get; set; }

        // Set by the forms' designer code only.
        public bool ShowSortIndicators { get; set; }
        public bool HasCollapsibleGroups { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; }
        public string EmptyListMsg { get; set; }
        public Font EmptyListMsgFont { get; set; }
        public bool UseOverlays { get; set; }
        public bool SelectColumnsOnRightClick { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool SelectAllOnControlA { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool UseHotItem { get; set; }
        public bool UseTranslucentHotItem { get; set; }
        public bool PersistentCheckBoxes { get; set; }
        public bool HeaderUsesThemes { get; set; }

        #endregion

        #region ISupportInitialize

        // The designer code brackets its settings with these; nothing here waits for the end of them.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #endregion

        #region Objects and rows

        /// <summary>Shows these objects (null: none), dropping the selection.</summary>
        public void SetObjects(IEnumerable collection)
        {
            SetObjects(collection, false);
        }

        /// <summary>Shows these objects; with preserveState the selected objects still present stay selected.</summary>
        public virtual void SetObjects(IEnumerable collection, bool preserveState)
        {
            sourceObjects = collection;
            BuildList(preserveState);
        }

        public void ClearObjects()
        {
            SetObjects(null);
        }

        public void BuildList()
        {
            BuildList(true);
        }

        /// <summary>Rebuilds every row from the objects, keeping the selection and scroll position when asked.</summary>
        public virtual void BuildList(bool shouldPreserveState)
        {
            BeginSelectionUpdate();
            try
            {
                IList selected = shouldPreserveState ? SelectedObjects : null;
                Point scroll = shouldPreserveState ? LowLevelScrollPosition : Point.Empty;
                int top = shouldPreserveState && View == View.Details && modelObjects.Count > 0 && TopItem != null ? TopItem.Index : -1;
                modelObjects = sourceObjects == null ? new List<object>() : sourceObjects.Cast<object>().ToList();
                if (Sorting != SortOrder.None && Columns.Count > 0)
                    modelObjects = SortedObjects(modelObjects, (OLVColumn)Columns[0], Sorting);
                if (ownSortColumn != null && Columns.Contains(ownSortColumn))
                    modelObjects = SortedObjects(modelObjects, ownSortColumn, ownSortOrder);
                if (VirtualMode)
                {
                    SelectedIndices.Clear();
                    virtualItems.Clear();
                    VirtualListSize = modelObjects.Count;
                    Invalidate();
                }
                else
                {
                    BeginUpdate();
                    Items.Clear();
                    Items.AddRange(modelObjects.Select((m, i) => (ListViewItem)MakeListItem(i)).ToArray());
                    EndUpdate();
                }
                if (selected != null)
                    SelectObjects(selected);
                if (top >= 0 && top < modelObjects.Count)
                    TopItem = Items[top];
                if (shouldPreserveState)
                    LowLevelScroll(scroll.X - LowLevelScrollPosition.X, 0);
            }
            finally
            {
                EndSelectionUpdate();
            }
        }

        public int GetItemCount()
        {
            return modelObjects.Count;
        }

        /// <summary>The model object of the row at this display index, or null.</summary>
        public object GetModelObject(int index)
        {
            return index >= 0 && index < modelObjects.Count ? modelObjects[index] : null;
        }

        public void EnsureModelVisible(object modelObject)
        {
            int index = modelObjects.IndexOf(modelObject);
            if (index >= 0)
                EnsureVisible(index);
        }

        /// <summary>Reads the row of this object again from the object.</summary>
        public void RefreshObject(object modelObject)
        {
            int index = modelObjects.IndexOf(modelObject);
            if (index < 0)
                return;
            if (VirtualMode)
                virtualItems.Remove(index);
            else
                FillListItem((OLVListItem)Items[index], index);
            Invalidate();
        }

        public void RefreshItem(OLVListItem olvi)
        {
            RefreshObject(olvi.RowObject);
        }

        public void RefreshSelectedObjects()
        {
            foreach (object model in SelectedObjects)
                RefreshObject(model);
        }

        public void UpdateObject(object modelObject)
        {
            RefreshObject(modelObject);
        }

        protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
        {
            if (!virtualItems.TryGetValue(e.ItemIndex, out OLVListItem item))
            {
                item = MakeListItem(e.ItemIndex);
                virtualItems[e.ItemIndex] = item;
            }
            e.Item = item;
            base.OnRetrieveVirtualItem(e);
        }

        private OLVListItem MakeListItem(int index)
        {
            var subItems = new ListViewItem.ListViewSubItem[Math.Max(1, Columns.Count)];
            for (int i = 0; i < subItems.Length; i++)
                subItems[i] = new OLVListSubItem("");
            var item = new OLVListItem(modelObjects[index], subItems);
            FillListItem(item, index);
            return item;
        }

        /// <summary>Fills a row's cells from its object, then lets the formatters and handlers style it.</summary>
        private void FillListItem(OLVListItem item, int index)
        {
            object model = item.RowObject;
            item.UseItemStyleForSubItems = false;
            item.BackColor = UseAlternatingBackColors && index % 2 == 1 ? AlternateRowBackColorOrDefault : BackColor;
            item.ForeColor = ForeColor;
            item.Font = Font;
            item.Decoration = null;
            item.CheckState = CheckBoxes ? GetRowCheckState(model) : CheckState.Unchecked;
            for (int i = 0; i < Columns.Count && i < item.SubItems.Count; i++)
            {
                OLVColumn column = (OLVColumn)Columns[i];
                OLVListSubItem cell = (OLVListSubItem)item.SubItems[i];
                cell.Decoration = null;
                cell.CheckValue = column.CheckBoxes ? column.GetValue(model) : null;
                cell.Text = column.CheckBoxes ? "" : column.GetStringValue(model);
                cell.ImageSelector = i == 0 || ShowImagesOnSubItems ? column.GetImageSelector(model) : null;
            }

            RowFormatter?.Invoke(item);
            OnFormatRow(new FormatRowEventArgs { Item = item, RowIndex = index, DisplayIndex = index });
            for (int i = 0; i < item.SubItems.Count; i++)
            {
                item.SubItems[i].BackColor = item.BackColor;
                item.SubItems[i].ForeColor = item.ForeColor;
                item.SubItems[i].Font = item.Font;
            }
            if (!UseCellFormatEvents)
                return;
            for (int i = 0; i < Columns.Count && i < item.SubItems.Count; i++)
            {
                OnFormatCell(new FormatCellEventArgs
                {
                    Item = item,
                    RowIndex = index,
                    DisplayIndex = index,
                    Column = (OLVColumn)Columns[i],
                    ColumnIndex = i,
                    SubItem = (OLVListSubItem)item.SubItems[i]
                });
            }
        }

        #endregion

        #region Columns

        /// <summary>The shown column at this index.</summary>
        public OLVColumn GetColumn(int index)
        {
            return (OLVColumn)Columns[index];
        }

        /// <summary>Shows the columns of AllColumns whose IsVisible is set, in their last display order, and rebuilds the rows.</summary>
        public void RebuildColumns()
        {
            foreach (ColumnHeader shown in Columns)
            {
                if (shown is OLVColumn column)
                    column.LastDisplayIndex = shown.DisplayIndex;
            }
            OLVColumn[] visible = allColumns.Where(c => c.IsVisible)
                .OrderBy(c => c.LastDisplayIndex < 0 ? int.MaxValue : c.LastDisplayIndex)
                .ToArray();
            BeginUpdate();
            Columns.Clear();
            Columns.AddRange(visible);
            EndUpdate();
            BuildList(true);
        }

        /// <summary>No filters are kept, so this shows every object again.</summary>
        public void ResetColumnFiltering()
        {
            BuildList(true);
        }

        protected override void OnColumnWidthChanging(ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.ColumnIndex < Columns.Count && Columns[e.ColumnIndex] is OLVColumn column)
            {
                if (column.MinimumWidth > 0 && e.NewWidth < column.MinimumWidth)
                    e.NewWidth = column.MinimumWidth;
                if (column.MaximumWidth > 0 && e.NewWidth > column.MaximumWidth)
                    e.NewWidth = column.MaximumWidth;
            }
            base.OnColumnWidthChanging(e);
        }

        #endregion

        #region Sorting

        /// <summary>A header click sorts by that column (again: the other way), unless a BeforeSorting handler does it or cancels.</summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            OLVColumn column = e.Column >= 0 && e.Column < Columns.Count ? Columns[e.Column] as OLVColumn : null;
            if (column != null && column.Sortable)
            {
                SortOrder order = column == PrimarySortColumn && PrimarySortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                var before = new BeforeSortingEventArgs(column, order);
                BeforeSorting?.Invoke(this, before);
                if (!before.Canceled)
                {
                    PrimarySortColumn = before.ColumnToSort;
                    PrimarySortOrder = before.SortOrder;
                    ownSortColumn = before.Handled ? null : before.ColumnToSort;
                    ownSortOrder = before.SortOrder;
                    if (!before.Handled)
                        BuildList(true);
                    AfterSorting?.Invoke(this, new AfterSortingEventArgs());
                }
            }
            base.OnColumnClick(e);
        }

        private static List<object> SortedObjects(List<object> objects, OLVColumn column, SortOrder order)
        {
            Comparison<object> compare = (a, b) => CompareValues(column, a, b);
            var sorted = objects.OrderBy(o => o, Comparer<object>.Create(compare)).ToList();
            if (order == SortOrder.Descending)
                sorted.Reverse();
            return sorted;
        }

        private static int CompareValues(OLVColumn column, object a, object b)
        {
            object x = column.GetValue(a);
            object y = column.GetValue(b);
            if (x == null || y == null)
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            if (x.GetType() == y.GetType() && x is IComparable comparable)
                return comparable.CompareTo(y);
            return string.Compare(column.GetStringValue(a), column.GetStringValue(b), StringComparison.CurrentCulture);
        }

        #endregion

        #region Selection

        /// <summary>The selected object when exactly one row is selected, else null; setting it selects only that object.</summary>
        public object SelectedObject
        {
            get { return SelectedIndices.Count == 1 ? GetModelObject(SelectedIndices[0]) : null; }
            set { SelectObjects(value == null ? null : new[] { value }); }
        }

        /// <summary>A new list of the selected objects; setting it (null: none) selects those objects.</summary>
        public IList SelectedObjects
        {
            get
            {
                var list = new ArrayList();
                foreach (int index in SelectedIndices)
                    list.Add(modelObjects[index]);
                return list;
            }
            set { SelectObjects(value); }
        }

        /// <summary>The index of the one selected row, else -1; setting it selects only that row.</summary>
        public int SelectedIndex
        {
            get { return SelectedIndices.Count == 1 ? SelectedIndices[0] : -1; }
            set
            {
                BeginSelectionUpdate();
                try
                {
                    SelectedIndices.Clear();
                    if (value >= 0 && value < modelObjects.Count)
                        SelectedIndices.Add(value);
                }
                finally
                {
                    EndSelectionUpdate();
                }
            }
        }

        /// <summary>Selects exactly these objects (those not shown are ignored).</summary>
        public void SelectObjects(IList modelObjectsToSelect)
        {
            BeginSelectionUpdate();
            try
            {
                SelectedIndices.Clear();
                if (modelObjectsToSelect == null)
                    return;
                foreach (object model in modelObjectsToSelect)
                {
                    int index = modelObjects.IndexOf(model);
                    if (index >= 0)
                        SelectedIndices.Add(index);
                }
            }
            finally
            {
                EndSelectionUpdate();
            }
        }

        private void BeginSelectionUpdate()
        {
            selectionUpdateDepth++;
        }

        private void EndSelectionUpdate()
        {
            if (--selectionUpdateDepth == 0)
                RaiseSelectionChangedIfChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SelectionMayHaveChanged();
        }

        protected override void OnVirtualItemsSelectionRangeChanged(ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
            base.OnVirtualItemsSelectionRangeChanged(e);
            SelectionMayHaveChanged();
        }

        /// <summary>
        /// A user's click changes the selection in several steps; SelectionChanged is raised once after them.
        /// Changes made in code through this class are reported when they end instead.
        /// </summary>
        private void SelectionMayHaveChanged()
        {
            if (selectionUpdateDepth > 0 || selectionEventPending)
                return;
            if (!IsHandleCreated)
            {
                RaiseSelectionChangedIfChanged();
                return;
            }
            selectionEventPending = true;
            BeginInvoke((MethodInvoker)delegate
            {
                selectionEventPending = false;
                RaiseSelectionChangedIfChanged();
            });
        }

        private void RaiseSelectionChangedIfChanged()
        {
            List<object> now = SelectedObjects.Cast<object>().ToList();
            if (now.SequenceEqual(lastSelection))
                return;
            lastSelection = now;
            OnSelectionChanged(EventArgs.Empty);
        }

        #endregion
    }
}
