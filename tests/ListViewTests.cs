/*
 * Tests the SdxListView grid: rows built from column bindings, parsing and errors of binding
 * paths, row height set by wrapped text, hosted WinForms controls that follow cell layout and
 * scrolling, and the in-place text editor with its before and after edit events. Layout tests add
 * columns first and then rows, and read back the text and bounds of the cells. Tests that need
 * handles, focus or scrolling place the list in a form and show it before asserting. All the edit
 * tests share ShowEditCell, which returns the only cell of a one-column list inside a visible
 * form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obrabex.Sdx.Controls;
using Obrabex.Sdx.Controls.Bindings;
using Xunit;

namespace Obrabex.Sdx.Controls.Tests
{
    public class ListViewTests
    {
        /// <summary>
        /// Data item for the binding tests. Owner lets a path reach a nested property such as
        /// Owner.Name, and Done supplies the value of the progress cell.
        /// </summary>
        public class Person
        {
            public string Name { get; set; }
            public Person Owner { get; set; }
            public int Done { get; set; }
        }

        /// <summary>
        /// Converter that upper-cases the bound value's text, so the test can tell converted output
        /// ("BOSS") from raw bound text ("boss").
        /// </summary>
        private class UpperConverter : IValueConverter
        {
            public object Convert(object value) { return value.ToString().ToUpper(); }
        }

        [Fact]
        public void DataBoundRowsShowOneCellAColumnLaidOutByWidth()
        {
            var image = new Bitmap(16, 16);
            // Column widths are 80, 60, 70, 30 and 90. Only the second column sets CellPadding, so
            // the test can check that padding reaches the cell without moving its X position.
            var columns = new[]
            {
                new BoundColumn(new TextCellBinding("{Name}"), 80),
                new BoundColumn(new TextCellBinding("Literal"), 60) { CellPadding = new Padding(5) },
                new BoundColumn(new TextCellBinding(new PropertyBinding("{Owner.Name}", new UpperConverter())), 70),
                new BoundColumn(new ImageCellBinding(image), 30),
                new BoundColumn(new ProgressCellBinding("0", "10", "{Done}"), 90),
            };
            var list = new SdxListView { Size = new Size(400, 200) };
            list.Columns.AddRange(columns);
            var boss = new Person { Name = "boss" };
            foreach (var p in new[] { new Person { Name = "ann", Owner = boss, Done = 3 }, new Person { Name = "bob", Owner = boss, Done = 7 } })
            {
                // Bind creates the row's cells from each column's binding against the wrapped
                // item. The cells are read back by column index as TextCell, ImageCell and
                // ProgressCell.
                var row = new DataBoundRow(p);
                row.Bind(columns);
                list.Rows.Add(row);
            }

            var first = list.Rows[0];
            Assert.Equal("ann", ((TextCell)first.Cells[0]).Text);
            Assert.Equal("Literal", ((TextCell)first.Cells[1]).Text);
            Assert.Equal(new Padding(5), first.Cells[1].Padding);
            Assert.Equal("BOSS", ((TextCell)first.Cells[2]).Text);
            Assert.Same(image, ((ImageCell)first.Cells[3]).Image);
            Assert.Equal(3, ((ProgressCell)first.Cells[4]).Value);
            // A cell's X is the sum of the widths of the columns before it. Cell 1 starts at 80,
            // and cell 3 starts at 80 + 60 + 70 = 210, so the padding of column 1 does not shift
            // later cells.
            Assert.Equal(80, first.Cells[1].Bounds.X);
            Assert.Equal(210, first.Cells[3].Bounds.X);
            // Rows stack with no gap, so the second row starts at the first row's bottom.
            Assert.Equal(first.Bounds.Bottom, list.Rows[1].Bounds.Y);

            // Rebinding rebuilds the cells from the item.
            var second = (DataBoundRow)list.Rows[1];
            ((Person)second.Item).Name = "bobby";
            // Binding again after the item changes rebuilds the cells from the current property
            // values and lays them out again, so X stays 80.
            second.Bind(columns);
            Assert.Equal("bobby", ((TextCell)second.Cells[0]).Text);
            Assert.Equal(80, second.Cells[1].Bounds.X);
        }

        [Fact]
        public void BindingPathParsingAndErrors()
        {
            // A doubled brace escapes to a literal brace, so "{{x}}" is plain text "{x}" and not a
            // binding.
            var literal = new PropertyBinding("{{x}}");
            Assert.False(literal.IsBinding);
            Assert.Equal("{x}", literal.Value);
            Assert.Equal("Owner.Name", new PropertyBinding("{Owner.Name}").Value);
            // Text that mixes literals with a brace path, and a brace that is never closed, are
            // rejected when the binding is constructed.
            Assert.Throws<FormatException>(() => new PropertyBinding("a{b}"));
            Assert.Throws<FormatException>(() => new PropertyBinding("{open"));
            // A property that does not exist is only found at Bind time. The exception carries the
            // path without its braces.
            var ex = Assert.Throws<BindingPathException>(() => new TextCellBinding("{Missing}").Bind(new Person()));
            Assert.Equal("Missing", ex.BindingPath);
            // Binding a string property to an image cell fails with a BindingException, not a path
            // error.
            Assert.Throws<BindingException>(() => new ImageCellBinding(new PropertyBinding("{Name}")).Bind(new Person { Name = "x" }));
        }

        [Fact]
        public void MultiLineTextCellMakesItsRowAsTallAsItsWrappedText()
        {
            var list = new SdxListView { Size = new Size(300, 300) };
            // These columns have no binding, so cells are added by hand under their column index.
            list.Columns.Add(new BoundColumn { Width = 60 });
            list.Columns.Add(new BoundColumn { Width = 60 });
            var row = new Row();
            row.Cells.Add(0, new TextCell { Text = "one" });
            row.Cells.Add(1, new MultiLineTextCell { Text = "a long text that wraps over many lines" });
            list.Rows.Add(row);
            // The 60-pixel column forces the long text onto more than three lines of the list
            // font. The other cell in the row is stretched to the same height.
            Assert.True(row.Bounds.Height > 3 * list.Font.Height, "row height " + row.Bounds.Height);
            Assert.Equal(row.Bounds.Height, row.Cells[0].Bounds.Height);
        }

        [Fact]
        public void HostedControlsSitInTheirCellsAndMoveWithLayout()
        {
            using (var form = new Form { Size = new Size(500, 300) })
            {
                var list = new SdxListView { Dock = DockStyle.Fill };
                form.Controls.Add(list);
                list.Columns.Add(new BoundColumn { Width = 90 });
                list.Columns.Add(new BoundColumn { Width = 120 });
                list.Columns.Add(new BoundColumn { Width = 110 });
                list.Columns.Add(new BoundColumn { Width = 100 });
                var check = new CheckBoxCell { Checked = true };
                var combo = new ComboBoxCell();
                var text = new TextBoxCell();
                var button = new ButtonCell();
                var row = new Row();
                row.Cells.Add(0, check);
                row.Cells.Add(1, combo);
                row.Cells.Add(2, text);
                row.Cells.Add(3, button);
                var editRow = new Row();
                editRow.Cells.Add(0, new EditTextCell());
                editRow.Cells.Add(1, new CheckBoxCell());
                var closedRow = new Row();
                closedRow.Cells.Add(0, new EditTextCell());
                closedRow.Cells.Add(1, new EditTextCell());
                // The twenty empty rows make the list taller than the form, so the mouse wheel has
                // room to scroll. The hosted row sits below two rows that are removed later.
                list.Rows.Add(new Row());
                list.Rows.Add(editRow);
                list.Rows.Add(row);
                for (int i = 0; i < 20; i++)
                    list.Rows.Add(new Row());
                list.Rows.Add(closedRow);
                form.Show();
                Ui.Pump();

                // Each hosted control is parented to the list itself, not to a row, and its
                // location must fall inside its cell's bounds.
                foreach (var cell in new CellControlHost[] { check, combo, text, button })
                {
                    Assert.Same(list, cell.Control.Parent);
                    Assert.True(cell.Bounds.Contains(cell.Control.Location), cell.GetType().Name);
                }
                Assert.True(check.CheckBox.Checked);
                Assert.NotNull(button.Button);

                // Removing the two rows above the hosted row must move its text box up, so
                // controls are repositioned whenever the layout changes.
                int before = text.Control.Top;
                list.Rows.RemoveAt(0);
                list.Rows.Remove(editRow);
                Assert.True(text.Control.Top < before);
                Assert.True(text.Bounds.Contains(text.Control.Location));

                // The wheel scrolls the painted rows along with the hosted controls.
                before = row.Bounds.Top;
                // A delta of -120 is one wheel notch toward the user, which moves the rows, and
                // the controls with them, upward.
                Ui.Raise(list, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120));
                Ui.Pump();
                Assert.True(row.Bounds.Top < before);
                Assert.True(text.Bounds.Contains(text.Control.Location));
            }
        }

        /// <summary>
        /// The form is shown before returning, so the cell's text box has a handle and can take
        /// focus when Edit is called.
        /// </summary>
        private static EditTextCell ShowEditCell(Form form, string text)
        {
            var list = new SdxListView { Dock = DockStyle.Fill };
            form.Controls.Add(list);
            list.Columns.Add(new BoundColumn { Width = 150 });
            var cell = new EditTextCell { Text = text };
            var row = new Row();
            row.Cells.Add(0, cell);
            list.Rows.Add(row);
            form.Show();
            Ui.Pump();
            return cell;
        }

        [Fact]
        public void EditCommitsOnEnterThroughAfterEdit()
        {
            using (var form = new Form())
            {
                var cell = ShowEditCell(form, "old");
                EditCellAfterEditEventArgs seen = null;
                cell.AfterEdit += (s, e) => seen = e;
                // Edit shows the cell's internal text box over the cell, aligned to its X, and
                // gives it focus.
                cell.Edit();
                Ui.Pump();
                Assert.True(cell._textBox.Visible);
                Assert.True(cell._textBox.Focused, "focused");
                Assert.Equal(cell.Bounds.X, cell._textBox.Left);
                cell._textBox.Text = "new";
                // Enter commits: the box is hidden, Text takes the typed value, and AfterEdit
                // receives the owning row and the new label.
                Ui.Raise(cell._textBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Ui.Pump();
                Assert.False(cell._textBox.Visible);
                Assert.Equal("new", cell.Text);
                Assert.Same(cell.ParentRow, seen.Row);
                Assert.Equal("new", seen.NewLabel);
            }
        }

        [Fact]
        public void EditVetoAndCancelPathsKeepTheText()
        {
            using (var form = new Form())
            {
                var cell = ShowEditCell(form, "old");
                bool vetoBefore = true;
                // The handler reads the flag on every call, so clearing it below lets later Edit
                // calls through without removing the handler.
                cell.BeforeEdit += (s, e) => e.Cancel = vetoBefore;
                cell.Edit();
                Assert.False(cell._textBox.Visible);
                vetoBefore = false;

                // Escape cancels.
                cell.Edit();
                Ui.Pump();
                cell._textBox.Text = "typed";
                // Escape discards the typed text and leaves the original value.
                Ui.Raise(cell._textBox, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Ui.Pump();
                Assert.Equal("old", cell.Text);

                // AfterEdit vetoes.
                cell.AfterEdit += (s, e) => e.CancelEdit = true;
                cell.Edit();
                Ui.Pump();
                cell._textBox.Text = "vetoed";
                Ui.Raise(cell._textBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Ui.Pump();
                Assert.Equal("old", cell.Text);
            }
        }

        [Fact]
        public void EditWithEmptyTextChangesNothing()
        {
            using (var form = new Form())
            {
                var cell = ShowEditCell(form, "old");
                bool raised = false;
                cell.AfterEdit += (s, e) => raised = true;
                cell.Edit();
                Ui.Pump();
                // Committing empty text leaves the old value and does not raise AfterEdit at all.
                cell._textBox.Text = "";
                Ui.Raise(cell._textBox, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Ui.Pump();
                Assert.Equal("old", cell.Text);
                Assert.False(raised);
            }
        }
    }
}
