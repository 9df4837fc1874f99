// Stands in for the mouse handling and cell editing of the ObjectListView library (namespace BrightIdeasSoftware):
// cell click, right click and mouse-over events, check boxes in rows and cells, cell tool tips, and in-place
// editing with CellEditStarting/CellEditFinishing/CellEditFinished.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public partial class ObjectListView
    {
        private Control cellEditor;
        private CellEditEventArgs cellEditArgs;
        private ToolTip cellToolTip;
        private OLVListItem overItem;
        private int overColumn = -1;

        public event EventHandler<CellClickEventArgs> CellClick;
        public event EventHandler<CellRightClickEventArgs> CellRightClick;
        public event EventHandler<CellOverEventArgs> CellOver;
        public event EventHandler<SubItemCheckingEventArgs> SubItemChecking;
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditFinishing;
        public event CellEditEventHandler CellEditFinished;

        public CellEditActivateMode CellEditActivation { get; set; }
        /// <summary>The editor covers the whole cell (a column may say otherwise).</summary>
        public bool CellEditUseWholeCell { get; set; }
        /// <summary>
        /// The stub never reads this, so Enter always just ends the edit, whereas in ObjectListView
        /// setting it makes Enter move editing to the next row.
        /// </summary>
        public bool CellEditEnterChangesRows { get; set; }

        public bool IsCellEditing { get { return cellEditor != null; } }

        #region Hit testing

        /// <summary>The row and shown-column index at a point of the client area.</summary>
        private bool HitCell(Point p, out OLVListItem item, out int columnIndex)
        {
            item = null;
            columnIndex = -1;
            // Mono's HitTest throws for a point left of or above the list (mouse moves reach
            // the list with such points); there is no cell there.
            if (modelObjects.Count == 0 || Columns.Count == 0 || p.X < 0 || p.Y < 0)
                return false;
            ListViewHitTestInfo hit = HitTest(p);
            item = hit.Item as OLVListItem;
            if (item == null)
                return false;
            for (int i = 1; i < item.SubItems.Count && i < Columns.Count; i++)
            {
                if (item.SubItems[i].Bounds.Contains(p))
                {
                    columnIndex = i;
                    return true;
                }
            }
            columnIndex = CellBounds(item, 0).Contains(p) ? 0 : -1;
            return columnIndex >= 0;
        }

        private Rectangle CellBounds(OLVListItem item, int columnIndex)
        {
            if (columnIndex > 0)
                return item.SubItems[columnIndex].Bounds;
            Rectangle row = item.Bounds;
            return new Rectangle(row.X, row.Y, Columns[0].Width, row.Height);
        }

        private T MakeCellArgs<T>(Point p) where T : CellEventArgs, new()
        {
            T args = new T { Location = p };
            if (HitCell(p, out OLVListItem item, out int columnIndex))
            {
                args.Item = item;
                args.Model = item.RowObject;
                args.RowIndex = item.Index;
                args.ColumnIndex = columnIndex;
                args.Column = GetColumn(columnIndex);
            }
            return args;
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (IsCellEditing)
                FinishCellEdit();
            if (e.Button == MouseButtons.Left && HitCell(e.Location, out OLVListItem item, out int columnIndex))
            {
                Rectangle cell = CellBounds(item, columnIndex);
                OLVColumn column = GetColumn(columnIndex);
                if (columnIndex == 0 && CheckBoxes && CheckBounds(cell, HorizontalAlignment.Left).Contains(e.Location))
                    ToggleRowCheck(item);
                else if (column.CheckBoxes && column.IsEditable && CheckBounds(cell, column.TextAlign).Contains(e.Location))
                    ToggleCellCheck(item, columnIndex);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HandleClick(e, 1);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HandleClick(e, 2);
        }

        private void HandleClick(MouseEventArgs e, int clickCount)
        {
            if (e.Button != MouseButtons.Left)
                return;
            CellClickEventArgs args = MakeCellArgs<CellClickEventArgs>(e.Location);
            args.ClickCount = clickCount;
            CellClick?.Invoke(this, args);
            if (args.Handled || args.Item == null || args.Column.CheckBoxes)
                return;
            // Only a mouse click starts an edit in this stub, whereas ObjectListView also lets the
            // F2 key start one.
            if ((CellEditActivation == CellEditActivateMode.SingleClick && clickCount == 1) ||
                (CellEditActivation == CellEditActivateMode.DoubleClick && clickCount == 2))
                StartCellEdit(args.Item, args.ColumnIndex);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                CellRightClick?.Invoke(this, MakeCellArgs<CellRightClickEventArgs>(e.Location));
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            CellOverEventArgs args = MakeCellArgs<CellOverEventArgs>(e.Location);
            OnCellOver(args);
            if (args.Item != overItem || args.ColumnIndex != overColumn)
            {
                overItem = args.Item;
                overColumn = args.ColumnIndex;
                ShowCellToolTip(args);
            }
        }

        /// <summary>Raised on every mouse move over the list.</summary>
        protected virtual void OnCellOver(CellOverEventArgs args)
        {
            CellOver?.Invoke(this, args);
        }

        private void ShowCellToolTip(CellEventArgs args)
        {
            if (CellToolTipGetter == null)
                return;
            if (cellToolTip == null)
                cellToolTip = new ToolTip();
            string tip = args.Item == null ? null : CellToolTipGetter(args.Column, args.Model);
            cellToolTip.SetToolTip(this, tip);
        }

        #endregion

        #region Check boxes

        private CheckState GetRowCheckState(object model)
        {
            object value = null;
            if (BooleanCheckStateGetter != null)
                value = BooleanCheckStateGetter(model);
            else if (!string.IsNullOrEmpty(CheckedAspectName))
                value = Munger.Get(model, CheckedAspectName);
            return ToCheckState(value, false) ?? CheckState.Unchecked;
        }

        private void ToggleRowCheck(OLVListItem item)
        {
            bool check = item.CheckState != CheckState.Checked;
            if (BooleanCheckStatePutter != null)
                check = BooleanCheckStatePutter(item.RowObject, check);
            else if (!string.IsNullOrEmpty(CheckedAspectName))
                Munger.Put(item.RowObject, CheckedAspectName, check);
            item.CheckState = check ? CheckState.Checked : CheckState.Unchecked;
            RefreshObject(item.RowObject);
            OnItemChecked(new ItemCheckedEventArgs(item));
        }

        /// <summary>Raises SubItemChecking before the new value is stored; a handler may cancel.</summary>
        private void ToggleCellCheck(OLVListItem item, int columnIndex)
        {
            OLVColumn column = GetColumn(columnIndex);
            CheckState current = ToCheckState(column.GetValue(item.RowObject), column.TriStateCheckBoxes) ?? CheckState.Unchecked;
            CheckState next = current == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var args = new SubItemCheckingEventArgs(column, item.RowObject, next);
            SubItemChecking?.Invoke(this, args);
            if (args.Canceled)
                return;
            column.PutValue(item.RowObject, args.NewValue == CheckState.Indeterminate ? (object)null : args.NewValue == CheckState.Checked);
            RefreshObject(item.RowObject);
        }

        #endregion

        #region Cell editing

        private void StartCellEdit(OLVListItem item, int columnIndex)
        {
            OLVColumn column = GetColumn(columnIndex);
            if (!column.IsEditable || IsCellEditing)
                return;
            Rectangle bounds = CellBounds(item, columnIndex);
            if (!(column.CellEditUseWholeCell ?? CellEditUseWholeCell))
                bounds.Inflate(-1, -1);
            object value = column.GetValue(item.RowObject);
            Control editor = MakeEditor(value, bounds);
            var args = new CellEditEventArgs(column, editor, bounds, item, value);
            OnCellEditStarting(args);
            if (args.Control != editor)
                editor.Dispose();
            if (args.Cancel || args.Control == null)
                return;
            cellEditArgs = args;
            cellEditor = args.Control;
            Controls.Add(cellEditor);
            cellEditor.BringToFront();
            cellEditor.Leave += CellEditor_Leave;
            cellEditor.KeyDown += CellEditor_KeyDown;
            cellEditor.Focus();
        }

        private Control MakeEditor(object value, Rectangle bounds)
        {
            Control editor;
            if (value is bool b)
            {
                editor = new CheckBox { Checked = b, BackColor = BackColor };
            }
            else if (value is Enum)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                combo.Items.AddRange(Enum.GetNames(value.GetType()));
                combo.SelectedItem = value.ToString();
                editor = combo;
            }
            else
            {
                // Numbers and dates get a plain text box here too, whereas ObjectListView's editor
                // registry gives them spin-box and date-picker editors.
                editor = new TextBox { Text = Convert.ToString(value) };
            }
            editor.Bounds = bounds;
            editor.Font = Font;
            return editor;
        }

        private void CellEditor_Leave(object sender, EventArgs e)
        {
            FinishCellEdit();
        }

        private void CellEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter and Escape are handled here, whereas ObjectListView also moves editing to
            // the next editable cell on Tab.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FinishCellEdit();
                Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                EndCellEdit(true);
                Focus();
            }
        }

        protected virtual void OnCellEditStarting(CellEditEventArgs e)
        {
            CellEditStarting?.Invoke(this, e);
        }

        protected virtual void OnCellEditFinishing(CellEditEventArgs e)
        {
            CellEditFinishing?.Invoke(this, e);
        }

        protected virtual void OnCellEditFinished(CellEditEventArgs e)
        {
            CellEditFinished?.Invoke(this, e);
        }

        /// <summary>Ends the current edit, storing the editor's value unless a CellEditFinishing handler cancels.</summary>
        public void FinishCellEdit()
        {
            EndCellEdit(false);
        }

        /// <summary>As FinishCellEdit(); callers pass whether they expect an edit to be open, which changes nothing here.</summary>
        public void FinishCellEdit(bool expectingCellEdit)
        {
            EndCellEdit(false);
        }

        /// <summary>Ends any open edit; true when no edit is open afterwards.</summary>
        public bool PossibleFinishCellEditing()
        {
            EndCellEdit(false);
            return !IsCellEditing;
        }

        private void EndCellEdit(bool cancel)
        {
            if (cellEditor == null)
                return;
            CellEditEventArgs args = cellEditArgs;
            Control editor = cellEditor;
            cellEditor = null;
            cellEditArgs = null;
            editor.Leave -= CellEditor_Leave;
            editor.KeyDown -= CellEditor_KeyDown;

            args.Cancel = cancel;
            args.NewValue = EditorValue(editor, args.Value);
            OnCellEditFinishing(args);
            if (!args.Cancel)
            {
                args.Column.PutValue(args.RowObject, args.NewValue);
                RefreshObject(args.RowObject);
            }
            Controls.Remove(editor);
            OnCellEditFinished(args);
            editor.Dispose();
        }

        /// <summary>The editor's value, turned into the type of the cell's old value where it can be.</summary>
        private static object EditorValue(Control editor, object oldValue)
        {
            object value;
            if (editor is CheckBox check)
                value = check.Checked;
            else if (editor is ComboBox combo)
                value = combo.SelectedItem ?? combo.Text;
            else
            {
                PropertyInfo valueProperty = editor.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance);
                value = valueProperty != null && valueProperty.CanRead && valueProperty.GetIndexParameters().Length == 0
                    ? valueProperty.GetValue(editor, null)
                    : editor.Text;
            }
            if (oldValue != null && Munger.TryConvert(value, oldValue.GetType(), out object converted))
                return converted;
            return value;
        }

        #endregion
    }
}
