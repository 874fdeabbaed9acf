/*
 * Lists one general table of the collection and adds, renames or deletes its entries. InitDialog
 * must be called before the dialog is shown: it keeps the table name, the column to display and
 * the field type that the Collection calls take. Each change that succeeds reloads the list from
 * the collection, and closing the dialog refreshes the main view.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TalsaTro
{
    // Tables menu: every entry of a general table (authors, genres, publishers, tags); add, rename, delete.
    // An entry that books use is not deleted. The bookshelf shows the changes when the dialog closes.
    public class GeneralTable : Form
    {
        private Form1 mainFrame;
        private String table;
        private String field;
        private int fieldType;
        private ListBox listBox1;
        private TextBox textBox1;
        private Button button1, button2, button3, button4;

        public GeneralTable()
        {
            this.InitializeComponent();
        }

        private Button NewButton(String text, int y, EventHandler click)
        {
            Button b = new Button();
            b.Text = text;
            b.Location = new Point(250, y);
            b.Size = new Size(90, 23);
            b.Click += click;
            this.Controls.Add(b);
            return b;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.listBox1 = new ListBox();
            this.listBox1.Location = new Point(12, 12);
            this.listBox1.Size = new Size(230, 250);
            this.listBox1.SelectedIndexChanged += this.listBox1_SelectedIndexChanged;
            this.textBox1 = new TextBox();
            this.textBox1.Location = new Point(12, 268);
            this.textBox1.Size = new Size(230, 20);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.textBox1);
            this.button1 = this.NewButton("Add", 12, this.button1_Click);
            this.button2 = this.NewButton("Rename", 41, this.button2_Click);
            this.button3 = this.NewButton("Delete", 70, this.button3_Click);
            this.button4 = this.NewButton("Close", 266, null);
            this.button4.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.button4;
            this.ClientSize = new Size(352, 300);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += this.GeneralTable_FormClosed;
            this.ResumeLayout(false);
        }

        public void InitDialog(Form1 mainFrame, String table, String field, int fieldType, String label)
        {
            this.mainFrame = mainFrame;
            this.table = table;
            this.field = field;
            this.fieldType = fieldType;
            // The title is the label plus an s: Author gives Authors.
            this.Text = label + "s";
            this.LoadValues();
        }

        private void LoadValues()
        {
            this.listBox1.Items.Clear();
            // A failed reload leaves the list empty. Items are DataRowViews in DefaultView order,
            // displayed by the field column.
            if (this.mainFrame.CurrentCollection.GetGeneralValuesFullname())
            {
                this.listBox1.DisplayMember = this.field;
                foreach (DataRowView r in this.mainFrame.CurrentCollection.CollectionDataSet.Tables[this.table].DefaultView)
                {
                    this.listBox1.Items.Add(r);
                }
            }
        }

        private long SelectedID()
        {
            // Column 0 of the selected row is the id, cast to long.
            return (long)((DataRowView)this.listBox1.SelectedItem)[0];
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItem != null)
            {
                // Column 1, the name, fills the box ready to be renamed.
                this.textBox1.Text = (String)((DataRowView)this.listBox1.SelectedItem)[1];
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Blank text is not added; the list reloads only when AddGeneralValue succeeds.
            if (Module1.TrimText(this.textBox1.Text).Length > 0 &&
                this.mainFrame.CurrentCollection.AddGeneralValue(this.fieldType, Module1.TrimText(this.textBox1.Text)))
            {
                this.LoadValues();
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Needs a selected entry and a non-blank new name.
            if (this.listBox1.SelectedItem != null && Module1.TrimText(this.textBox1.Text).Length > 0 &&
                this.mainFrame.CurrentCollection.RenameGeneralValue(this.fieldType, this.SelectedID(), Module1.TrimText(this.textBox1.Text)))
            {
                this.LoadValues();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItem != null)
            {
                // 0 means books use the entry; a positive result means it was deleted and the list
                // reloads; a negative one changes nothing here.
                int res = this.mainFrame.CurrentCollection.DeleteGeneralValue(this.fieldType, this.SelectedID());
                if (res == 0)
                {
                    MessageBox.Show("Some books of the collection use " + this.textBox1.Text + ": it is not deleted");
                }
                else if (res > 0)
                {
                    this.LoadValues();
                }
            }
        }

        private void GeneralTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Refreshes the bookshelf however the dialog was closed.
            this.mainFrame.UpdateView();
        }
    }
}
