/*
 * A WinForms control that shows a script's steps in a grid, colours each row by its run state, and
 * lets the user run all steps, run from one step, or test a single step. Config wraps the step
 * list in a ScriptAuto and binds it to the grid through _reloadDataSource, which is called again
 * after each successful list edit. Every run first calls Stop, then creates a new _tokenSource,
 * then builds its input from Executers, that token, a new AutoResultType instance and the logger.
 * Context-menu edits go through _updateAutoActions, which passes the selected steps in grid order.
 * Cut and Copy hold steps in CutItem so that Paste can insert copies of them.
 */
using AndroidAuto.Executers.Interfaces;
using AndroidAuto.Models.Implements;
using AndroidAuto.Models.Interfaces;
using AndroidAuto.Models.ModelEntitys;
using ClassHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AndroidAuto.ScriptCreator.AutoActionControl
{
    /// <summary>
    /// In the designer, double-clicking the control wires a handler to OnSelectAction.
    /// </summary>
    [DefaultEvent(nameof(OnSelectAction))]
    public class ListAutoActionControl : UserControl
    {
        /// <summary>
        /// Null until a run starts. Each run sets it before GetActionInput reads its Token. Stop
        /// cancels it, disposes it and sets it back to null.
        /// </summary>
        private CancellationTokenSource _tokenSource;

        public ListAutoActionControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        public IScriptAuto Scripter { get; private set; }

        [Browsable(false)]
        public List<IExecuter> Executers { get; private set; }

        /// <summary>
        /// Steps held by Cut or Copy. It is not cleared after a paste, so the same steps can be
        /// pasted again.
        /// </summary>
        public List<IAutoAction> CutItem { get; private set; }

        public event EventHandler<IAutoAction> OnSelectAction;
        /// <summary>
        /// Called by Edit with the first selected step. A null result, or having no handler, leaves
        /// the list unchanged.
        /// </summary>
        public Func<IAutoAction, Task<IAutoAction>> OnUpdateItem { get; set; }

        /// <summary>
        /// Instantiated once per run through Activator.CreateInstance. If the type is not an
        /// IAutoResult, the as-cast leaves AutoResult null.
        /// </summary>
        public Type AutoResultType { get; set; }

        public void Config(List<IAutoAction> AutoActions, List<IExecuter> Executer, Type AutoResultType)
        {
            // Each call builds a new ScriptAuto. A null argument falls back to the previous
            // scripter's list, and then to an empty list.
            Scripter = new ScriptAuto { AutoActions = AutoActions ?? Scripter?.AutoActions ?? new List<IAutoAction>() };
            Scripter.OnActionUpdated += Scripter_OnActionUpdated;
            // Null executers fall back to the earlier ones, and then to the scripter's defaults.
            this.Executers = Executer ?? this.Executers ?? Scripter.GetDefaultExecuters();
            this.AutoResultType = AutoResultType;
            _reloadDataSource();
            Refresh();
        }

        private void Scripter_OnActionUpdated(object sender, IAutoAction e)
        {
            // Repaints even when no step is given, so RowPrePaint recolours the rows for their new
            // states.
            dataGridView1.Invalidate();
            if (e == null) return;
            if (dataGridView1.RowCount <= 0) return;
            // The step's row in the grid, which may be showing a filtered subset.
            var currentRowIndex = ((BindingList<IAutoAction>)dataGridView1.DataSource).IndexOf(e);
            if (currentRowIndex.IsBetween(0, dataGridView1.RowCount - 1))
            {
                // Advances to the next row while one follows; the last row keeps the cursor.
                if (currentRowIndex < dataGridView1.RowCount - 1) currentRowIndex++;
                dataGridView1.CurrentCell = dataGridView1.Rows[currentRowIndex].Cells[0];
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            dataGridView1.Refresh();
        }

        private async void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the column header report row -1 and stop here.
            if (e.RowIndex < 0 || e.RowIndex > dataGridView1.Rows.Count) return;

            var data = dataGridView1.Rows[e.RowIndex].DataBoundItem as IAutoAction;
            // Raised for any row click, before the null check, so subscribers can receive null.
            OnSelectAction?.Invoke(this, data);
            if (data == null) return;

            if (e.ColumnIndex < 0 || e.ColumnIndex > dataGridView1.Columns.Count) return;
            // Only the button column tagged "Run" in OnLoad starts a single-step test.
            if (dataGridView1.Columns[e.ColumnIndex].Tag?.ToString() == "Run")
            {
                // If the user declines to stop a running script, Stop returns false and no test
                // starts.
                if (await Stop(false))
                {
                    _tokenSource = new CancellationTokenSource();
                    // The input is disposed once the awaited test finishes.
                    using (CurrentInput = GetActionInput())
                    {
                        // The clicked row's step, found in the full list.
                        await Scripter.TestAt(Scripter.AutoActions.IndexOf(data), CurrentInput);
                    }
                }
            }            
        }

        public event EventHandler<ActionLoggerData> OnReceiverData;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.DesignMode) return;
            // Reapplies any steps, executers and result type set before load. A control never
            // configured gets an empty list.
            Config(Scripter?.AutoActions ?? new List<IAutoAction>(), Executers, AutoResultType);
            dataGridView1.AutoGenerateColumns = false;
            // Columns are fixed by position: 0 is the Run button, 1 is the step number filled by
            // CellFormatting, 2 is NameAction and 3 is State.
            dataGridView1.Columns.Clear();
            dataGridView1.Columns.Add(new DataGridViewButtonColumn { Text = "Run", Tag = "Run", HeaderText = "Run", UseColumnTextForButtonValue = true });
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "#" });
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(IAutoAction.NameAction) });
            dataGridView1.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = nameof(IAutoAction.State) });

            // Starts at 2 because the first two columns set their own headers. The bound columns
            // use their property names as headers.
            for (int i = 2; i < dataGridView1.Columns.Count; i++)
            {
                var col = dataGridView1.Columns[i];
                col.HeaderText = col.DataPropertyName;
            }
            dataGridView1.RowPrePaint += DataGridView1_RowPrePaint;

            // Forwards logger output with this control as the sender.
            viewLogger1.OnReceiverData += (s, d) =>
            {
                OnReceiverData?.Invoke(this, d);
            };
        }

        private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            var data = dataGridView1.Rows[e.RowIndex].DataBoundItem as IAutoAction;

            // Every case of the switch assigns a colour, so this initial value is always
            // overwritten. None and any unlisted state both get light blue.
            Color backcolor = Color.BlueViolet;
            switch (data.State.ActionState)
            {
                case EnumAutoState.Waiting:
                    backcolor = Color.LightYellow;
                    break;
                case EnumAutoState.Running:
                    backcolor = Color.OrangeRed;
                    break;
                case EnumAutoState.Success:
                    backcolor = Color.LightGreen;
                    break;
                case EnumAutoState.Error:
                    backcolor = Color.PaleVioletRed;
                    break;

                case EnumAutoState.None:
                default:
                    backcolor = Color.FromArgb(122, 204, 255);
                    break;
            }
            dataGridView1.Rows[e.RowIndex].DefaultCellStyle.BackColor = backcolor;
        }

        /// <summary>
        /// The input of the most recent run. It is replaced each time a run starts.
        /// </summary>
        public IAutoActionInput CurrentInput { get; private set; }

        public async Task Run()
        {
            // Sizes the columns to their content before the run starts updating rows.
            dataGridView1.AutoResizeColumns();
            if (await Stop(false))
            {
                _tokenSource = new CancellationTokenSource();
                using (CurrentInput = GetActionInput())
                {
                    await Scripter.RunAll(CurrentInput);
                }
            }
        }

        public async Task<bool> Stop(bool skipConfirm)
        {
            // Asks for confirmation only when it is not skipped and the script reports it is
            // running.
            if (!skipConfirm && Scripter.State.IsRunning)
            {
                // Returns false only when the user cancels this prompt. In every other case the
                // method ends by returning true, even if nothing was running.
                if (MessageBox.Show("Đang chạy, bạn muốn dừng?", "Stop?", MessageBoxButtons.OKCancel) != DialogResult.OK) return false;
            }

            if (_tokenSource?.Token.CanBeCanceled == true)
            {
                _tokenSource.Cancel();
                // Yields briefly after cancelling, before the source is disposed.
                await Task.Delay(10);
            }
            _tokenSource?.Dispose();
            _tokenSource = null;
            return true;
        }

        public bool AddAutoAction(IAutoAction autoAction)
        {
            var result = Scripter.AddAutoAction(autoAction);
            // Reloads whatever the result, which also clears the filter box.
            _reloadDataSource();
            return result;
        }

        private void _reloadDataSource(string textFilter = null)
        {
            // When called without a filter, as after every edit, this empties the filter box so
            // the full list is shown again.
            textBox_filter.Text = textFilter;
            var data = Scripter.AutoActions;
            if (!string.IsNullOrWhiteSpace(textFilter))
            {
                // Filtering builds a new list, so the grid shows a subset. Edits still act on
                // Scripter.AutoActions, and row positions in the grid can differ from positions in
                // that list.
                data = data.Where(q => q.NameAction.ContainIgnoreCase(textFilter)).ToList();
            }

            var rowIndex = dataGridView1.CurrentCell?.RowIndex;
            dataGridView1.DataSource = new BindingList<IAutoAction>(data);
            if (dataGridView1.RowCount <= 0) return;
            // Keeps the cursor near its old row. For example, with the cursor on row 7 and a new
            // list of 5 rows, it moves to row 4.
            rowIndex = Math.Min(rowIndex ?? 0, dataGridView1.RowCount - 1);
            dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex.Value].Cells[1];
            Refresh();
        }

        public string ExportJson()
        {
            return Scripter.ExportData();
        }

        public bool ImportJson(string json)
        {
            // The grid is rebuilt only when the import succeeds.
            if (Scripter.ImportData(json))
            {
                _reloadDataSource();
                return true;
            }
            return false;
        }

        private async Task<bool> _updateAutoActions(Func<List<IAutoAction>, Task<bool>> updateAction)
        {
            // Ordered by grid index, so the first item is the topmost selected row, whatever order
            // the user selected them in.
            var selected = dataGridView1.SelectedRows.Cast<DataGridViewRow>().OrderBy(q => q.Index).Select(q => q.DataBoundItem as IAutoAction).ToList();
            if (!selected.HasItem())
            {
                MessageBox.Show("Vui lòng chọn ít nhất dòng.");
                return false;
            }
            // Only a true result reloads the grid, so handlers return false when nothing changed.
            if (await updateAction(selected))
            {
                _reloadDataSource();
                return true;
            }
            return false;
        }

        private async void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await _updateAutoActions(async (selected) =>
            {
                return Scripter.RemoveActions(selected);
            });
        }

        private void upToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _moveItem(-1);
        }

        /// <summary>
        /// Moves only the topmost selected step by count positions, clamped to the list's ends.
        /// </summary>
        private async void _moveItem(int count)
        {
            await _updateAutoActions((selected) =>
            {
                var row = selected.FirstOrDefault();
                Scripter.UpdateActions(lst =>
                {
                    var index = lst.IndexOf(row);
                    // The index is taken before removal. In a list of 4, a step at 1 moved down
                    // gets new index 2, is removed, and is reinserted at 2. A step at 0 moved up
                    // clamps to 0 and stays put.
                    var newIndex = index + count;
                    newIndex = Math.Max(newIndex, 0);
                    newIndex = Math.Min(newIndex, lst.Count - 1);
                    lst.Remove(row);
                    lst.Insert(newIndex, row);
                    return lst;
                });
                return Task.FromResult(true);
            });

        }

        private void downToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _moveItem(1);
        }

        private async void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await _updateAutoActions((selected) =>
            {
                CutItem = selected;
                Scripter.UpdateActions(lst =>
                {
                    // The held steps stay in CutItem after they leave the list, so Paste can
                    // restore copies of them.
                    return lst.Except(CutItem).ToList();
                });
                return Task.FromResult(true);
            });
        }

        private async void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await _updateAutoActions(async (selected) =>
            {
                // With nothing held, returning false skips the reload.
                if (CutItem == null) return false;
                var row = selected.FirstOrDefault();
                // Each paste inserts new copies with their own Id and state, so the held steps stay
                // as they were.
                var itemPaste = CutItem.Select(q =>
                {
                    // Each step type needs a parameterless constructor. FillValueTo then copies
                    // the values onto the new instance.
                    var copy = (IAutoAction)Activator.CreateInstance(q.GetType());
                    q.FillValueTo(copy);
                    copy.Id = Guid.NewGuid();
                    copy.State = new AutoState();
                    return copy;
                }).ToList();

                Scripter.UpdateActions(lst =>
                {                        
                    // The copies go before the topmost selected step. With that step at index 3,
                    // the copies take index 3 onward and the step moves below them.
                    var index = lst.IndexOf(row);
                    lst.InsertRange(index, itemPaste);
                    return lst;
                });
                return true;
            });
        }

        private async void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await _updateAutoActions((selected) =>
            {
                // Holds the steps without removing them. Returning true still reloads the grid,
                // which clears the filter.
                CutItem = selected;
                return Task.FromResult(true);
            });
        }

        private async void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await _updateAutoActions(async (selected) =>
            {
                var row = selected.FirstOrDefault();
                var newValue = OnUpdateItem == null ? null : await OnUpdateItem(row);
                if (newValue != null)
                {
                    Scripter.UpdateActions(lst =>
                    {
                        // The edited value is matched to the list item by Id and copied onto that
                        // existing instance.
                        var item = lst.FirstOrDefault(q => q.Id == newValue.Id);
                        newValue.FillValueTo(item);
                        return lst;
                    });
                    return true;
                }
                return false;
            });
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.Refresh();
            Refresh();
        }

        private async void runAtHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stays -1 when nothing is selected, because the callback then never runs.
            int index = -1;
            await _updateAutoActions((selected) =>
            {
                var row = selected.FirstOrDefault();
                index = Scripter.AutoActions.IndexOf(row);
                // Returning false reads the selection without triggering a reload.
                return Task.FromResult(false);
            });
            if (index < 0) return;
            // Declining to stop a running script leaves it running alone.
            if (!await Stop(false)) return;
            _tokenSource = new CancellationTokenSource();
            using (CurrentInput = GetActionInput())
            {
                // The index comes from the full list, so the run starts at the right step even
                // when the grid is filtered.
                await Scripter.RunAllAt(index, CurrentInput);
            }
        }

        /// <summary>
        /// _tokenSource must be set before this is called. ToList gives the run its own list of
        /// executers.
        /// </summary>
        private IAutoActionInput GetActionInput()
        {
            return new AutoActionInput
            {
                Executers = Executers.ToList(),
                Token = _tokenSource.Token,
                AutoResult = Activator.CreateInstance(AutoResultType) as IAutoResult,
                Logger = viewLogger1
            };
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click applies Edit to the selected rows.
            editToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Because a handler is attached, the grid does not show its default data-error dialog.
        /// Errors are ignored.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void textBox_filter_TextChanged(object sender, EventArgs e)
        {
            // Each change to the text re-filters the list and rebinds the grid.
            _reloadDataSource(textBox_filter.Text);
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            if (e.ColumnIndex == 1)
            {
                // The number follows the visible row, not the position in the full list. In a
                // filtered view, the first visible row reads "Step 1".
                e.Value = string.Format("Step {0}", e.RowIndex + 1);
                e.FormattingApplied = true;
            }
        }

        private Panel panel1;
        private Panel panel3;
        private DataGridView dataGridView1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem upToolStripMenuItem;
        private ToolStripMenuItem downToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem runAtHereToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private SplitContainer splitContainer1;
        private ViewLogger viewLogger1;
        private Panel panel2;
        private Panel panel4;
        private TextBox textBox_filter;
        private Label label1;
        /// <summary>
        /// Holds the context menu, which Dispose releases with the control.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal split: the filter bar sits above the read-only, full-row-select
        /// grid, and the logger sits below. The grid's context menu carries keyboard shortcuts for
        /// Run-adjacent edits, moves, clipboard actions and delete.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.panel2 = new Panel();
            this.dataGridView1 = new DataGridView();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.runAtHereToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.refreshToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.editToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.upToolStripMenuItem = new ToolStripMenuItem();
            this.downToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.panel4 = new Panel();
            this.textBox_filter = new TextBox();
            this.label1 = new Label();
            this.viewLogger1 = new ViewLogger();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(855, 451);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.splitContainer1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(855, 451);
            this.panel3.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.viewLogger1);
            this.splitContainer1.Size = new Size(855, 451);
            this.splitContainer1.SplitterDistance = 301;
            this.splitContainer1.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(855, 301);
            this.panel2.TabIndex = 9;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Control;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 28);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(855, 273);
            this.dataGridView1.TabIndex = 8;
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.runAtHereToolStripMenuItem,
            this.toolStripSeparator1,
            this.refreshToolStripMenuItem,
            this.toolStripSeparator2,
            this.editToolStripMenuItem,
            this.toolStripSeparator3,
            this.upToolStripMenuItem,
            this.downToolStripMenuItem,
            this.toolStripSeparator4,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(199, 244);
            // 
            // runAtHereToolStripMenuItem
            // 
            this.runAtHereToolStripMenuItem.Name = "runAtHereToolStripMenuItem";
            this.runAtHereToolStripMenuItem.Size = new Size(198, 24);
            this.runAtHereToolStripMenuItem.Text = "Run At here";
            this.runAtHereToolStripMenuItem.Click += new EventHandler(this.runAtHereToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(195, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F5)));
            this.refreshToolStripMenuItem.Size = new Size(198, 24);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(195, 6);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.ShortcutKeyDisplayString = "Double click";
            this.editToolStripMenuItem.Size = new Size(198, 24);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new EventHandler(this.editToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(195, 6);
            // 
            // upToolStripMenuItem
            // 
            this.upToolStripMenuItem.Name = "upToolStripMenuItem";
            this.upToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Up)));
            this.upToolStripMenuItem.Size = new Size(198, 24);
            this.upToolStripMenuItem.Text = "Up";
            this.upToolStripMenuItem.Click += new EventHandler(this.upToolStripMenuItem_Click);
            // 
            // downToolStripMenuItem
            // 
            this.downToolStripMenuItem.Name = "downToolStripMenuItem";
            this.downToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.Down)));
            this.downToolStripMenuItem.Size = new Size(198, 24);
            this.downToolStripMenuItem.Text = "Down";
            this.downToolStripMenuItem.Click += new EventHandler(this.downToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(195, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
            this.cutToolStripMenuItem.Size = new Size(198, 24);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            this.pasteToolStripMenuItem.Size = new Size(198, 24);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            this.copyToolStripMenuItem.Size = new Size(198, 24);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            this.deleteToolStripMenuItem.Size = new Size(198, 24);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.textBox_filter);
            this.panel4.Controls.Add(this.label1);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(855, 28);
            this.panel4.TabIndex = 9;
            // 
            // textBox_filter
            // 
            this.textBox_filter.Dock = DockStyle.Fill;
            this.textBox_filter.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBox_filter.Location = new Point(41, 0);
            this.textBox_filter.Name = "textBox_filter";
            this.textBox_filter.Size = new Size(814, 28);
            this.textBox_filter.TabIndex = 7;
            this.textBox_filter.TextChanged += new EventHandler(this.textBox_filter_TextChanged);
            // 
            // label1
            // 
            this.label1.Dock = DockStyle.Left;
            this.label1.Location = new Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 28);
            this.label1.TabIndex = 6;
            this.label1.Text = "Lọc:";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // viewLogger1
            // 
            this.viewLogger1.Dock = DockStyle.Fill;
            this.viewLogger1.Location = new Point(0, 0);
            this.viewLogger1.Name = "viewLogger1";
            this.viewLogger1.Size = new Size(855, 146);
            this.viewLogger1.TabIndex = 10;
            // 
            // ListAutoActionControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ListAutoActionControl";
            this.Padding = new Padding(3);
            this.Size = new Size(861, 457);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
