/*
 * Main window of a book-collection manager: it shows one page of the current collection in an
 * owner-drawn list view and sends every menu, toolbar, keyboard and dialog action to a Collection
 * object. Paging and sorting follow one pattern. They set BooksOffset and BooksxPage, compute a
 * signed sort code from viewSortingColumn and viewSortingOrder, and call GetBookCollection;
 * InitView then turns the "book collection" table into list items and cover thumbnails. The bottom
 * toolbar labels are part of that state, because the current page, the page count and the book
 * total are read back from their text. Four lookup boxes suggest matching names from the
 * collection's tables and open a SetValues dialog, and RetrieveKeys fills the Google and Bing key
 * lists from a web service when they are first needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Devart.Data.SQLite;
using Newtonsoft.Json;
using System.Net;


namespace TalsaTro
{
    public partial class Form1 : Form
	{
        /// <summary>
        /// Key lists for the "goo" service and for every other service name, created empty in
        /// FirstUpdate and filled ten at a time by RetrieveKeys.
        /// </summary>
        private List<String> _googleKeys;
        private List<String> _bingKeys;
        /// <summary>
        /// Collection whose books are shown; CreateNewColletion and OpenColletion replace it
        /// outright, and every page, sort, search and edit action goes through it.
        /// </summary>
        private Collection _currentCollection;

        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStrip toolStrip1;
        private ToolStrip toolStrip2;
        private ToolStrip toolStrip3;
        private ToolStripButton toolStripButton1, toolStripButton2, toolStripButton3, toolStripButton4, toolStripButton5,
            toolStripButton6, toolStripButton7, toolStripButton8, toolStripButton9, toolStripButton10,
            toolStripButton11, toolStripButton12, toolStripButton13;
        private ToolStripSeparator toolStripSeparator1, toolStripSeparator2, toolStripSeparator3, toolStripSeparator4,
            toolStripSeparator5, toolStripSeparator6, toolStripSeparator7, toolStripSeparator8, toolStripSeparator9,
            toolStripSeparator10, toolStripSeparator11, toolStripSeparator12, toolStripSeparator13, toolStripSeparator14;
        private ToolStripDropDownButton toolStripDropDownButton1, toolStripDropDownButton2, toolStripDropDownButton4, toolStripDropDownButton5;
        /// <summary>
        /// Owner-drawn book list; each item's Tag holds the book id as a string, and its subitems
        /// carry their display text in Tag rather than Text.
        /// </summary>
        private DBListView listView1;
        private ColumnHeader columnHeader1, columnHeader2, columnHeader3, columnHeader4, columnHeader5,
            columnHeader6, columnHeader7, columnHeader8, columnHeader9, columnHeader10;
        private OpenFileDialog openFileDialog1, openFileDialog2, openFileDialog3;
        private SaveFileDialog saveFileDialog1, saveFileDialog2;
        /// <summary>
        /// imageList1 holds the default cover keyed "cover2.jpg", imageList2 holds the eleven
        /// rating images drawn by DrawSubItemRating, and imageList3 is exposed through ImageList3.
        /// </summary>
        private ImageList imageList1, imageList2, imageList3;
        private ToolStripLabel toolStripLabel1, toolStripLabel2, toolStripLabel3, toolStripLabel4, toolStripLabel5, toolStripLabel6,
            toolStripLabel7, toolStripLabel8, toolStripLabel9, toolStripLabel10, toolStripLabel11, toolStripLabel12;
        private ToolStripTextBox toolStripTextBox1, toolStripTextBox2, toolStripTextBox3, toolStripTextBox4;
        private ToolStripComboBox toolStripComboBox5;
        private Label label1;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem collectionToolStripMenuItem, newCollectionToolStripMenuItem, openCollectionToolStripMenuItem,
            exportCollectionToolStripMenuItem, importBooksToolStripMenuItem, exitToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1, toolStripMenuItem2, toolStripMenuItem3, toolStripMenuItem4, toolStripMenuItem5;
        private ToolStripMenuItem newBookToolStripMenuItem, editBookToolStripMenuItem, copyBooksToolStripMenuItem,
            addBookFromWebToolStripMenuItem, deleteBooksToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem, largeIconsToolStripMenuItem, smallIconsToolStripMenuItem1, detailsToolStripMenuItem1,
            sortByToolStripMenuItem, orderByToolStripMenuItem, ascendingToolStripMenuItem1, descendingToolStripMenuItem1;
        private ToolStripMenuItem titleToolStripMenuItem2, authorToolStripMenuItem2, genreToolStripMenuItem2, publisherToolStripMenuItem2,
            tagToolStripMenuItem2, ratingToolStripMenuItem2, languageToolStripMenuItem2, addingDateToolStripMenuItem1,
            lastModifiedToolStripMenuItem1, iSBN10ToolStripMenuItem1, iSBN13ToolStripMenuItem1;
        private ToolStripMenuItem searchToolStripMenuItem, titleToolStripMenuItem3, authorToolStripMenuItem3, publisherToolStripMenuItem3,
            genreToolStripMenuItem3, languageToolStripMenuItem3, ratingToolStripMenuItem3, tagToolStripMenuItem3,
            formatToolStripMenuItem1, freeSearchToolStripMenuItem1;
        private ToolStripMenuItem tablesToolStripMenuItem, authorsToolStripMenuItem1, genresToolStripMenuItem1, publishersToolStripMenuItem,
            tagsToolStripMenuItem, aboutToolStripMenuItem;
        private ToolStripMenuItem iconsToolStripMenuItem, smallIconsToolStripMenuItem, detailsToolStripMenuItem;
        private ToolStripMenuItem titleToolStripMenuItem1, authorToolStripMenuItem1, genreToolStripMenuItem1, publisherToolStripMenuItem1,
            tagToolStripMenuItem1, ratingToolStripMenuItem1, languageToolStripMenuItem1, addingDateToolStripMenuItem,
            lastModifiedToolStripMenuItem, iSBN10ToolStripMenuItem, iSBN13ToolStripMenuItem, orderByToolStripMenuItem1,
            ascendingToolStripMenuItem, descendingToolStripMenuItem;
        private ToolStripMenuItem titleToolStripMenuItem, authorToolStripMenuItem, publisherToolStripMenuItem, genreToolStripMenuItem,
            languageToolStripMenuItem, ratingToolStripMenuItem, tagToolStripMenuItem, formatToolStripMenuItem, freeSearchToolStripMenuItem;
        private ToolStripMenuItem authorsToolStripMenuItem, genresToolStripMenuItem, publishersToolStripMenuItem1, tagsToolStripMenuItem1;
        private ToolStripMenuItem newCollectionToolStripMenuItem1, openColletionToolStripMenuItem, exportCollectionToolStripMenuItem1,
            importBooksToolStripMenuItem1, newBookToolStripMenuItem1, openBookToolStripMenuItem, copyBooksToToolStripMenuItem,
            addBookFromWebToolStripMenuItem1, deleteBooksToolStripMenuItem1;
        private ToolStripMenuItem largeIconsToolStripMenuItem1, smallIconsToolStripMenuItem2, detailsToolStripMenuItem2;
        private ToolStripMenuItem titleToolStripMenuItem4, authorToolStripMenuItem4, genreToolStripMenuItem4, publisherToolStripMenuItem4,
            tagToolStripMenuItem4, ratingToolStripMenuItem4, languageToolStripMenuItem4, addingDateToolStripMenuItem2,
            lastModifiedToolStripMenuItem2, iSBN10ToolStripMenuItem2, iSBN13ToolStripMenuItem2, ascendingToolStripMenuItem2,
            descendingToolStripMenuItem2;
        /// <summary>
        /// Cover images in the same order as the rows InitView reads, so a row's hidden "Image
        /// Index" subitem (its row number) indexes this list; books without a cover get the default
        /// from imageList1.
        /// </summary>
        private List<Image> thumbList;
        /// <summary>
        /// Sort column code as passed by the sort handlers: -1 for title, 0 to 9 for the other
        /// sortable fields, with 9 for last modified; it is combined with viewSortingOrder into the
        /// signed code for GetBookCollection.
        /// </summary>
        private int viewSortingColumn;
        /// <summary>
        /// True means ascending; it starts true with the title sort.
        /// </summary>
        private bool viewSortingOrder;
        /// <summary>
        /// While true, listView1_DrawSubItem paints nothing.
        /// </summary>
        private bool stopListViewRedraw;
        private bool isUpdateBottomBar;
        /// <summary>
        /// Set by AddSubItemsToView when a table lookup throws; InitView stops at that row and
        /// FirstUpdate then closes the form.
        /// </summary>
        private bool generalTableError;
        /// <summary>
        /// Tells textBox1_TextChanged that the next text change is the placeholder being put back,
        /// after focus leaves or a suggestion is picked, so it restores the placeholder instead of
        /// running a lookup.
        /// </summary>
        private bool isLocalFieldChosen;
        /// <summary>
        /// Set when focus is handed to the suggestion menu by arrow keys or a click, so
        /// Form1_Deactivate does not close the menu for that deactivation.
        /// </summary>
        private bool isFocusToTooltip;
        /// <summary>
        /// Set once the form starts closing, so Form1_Deactivate stops resetting the suggestion
        /// menu state.
        /// </summary>
        private bool isClosing;
        

        /// <summary>
        /// InitializeComponent must run first, because FirstUpdate reads the combo box, labels and
        /// menus it creates.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            this.FirstUpdate();
        }

        public Collection CurrentCollection
        {
            get { return this._currentCollection; }
        }

        public List<String> GoogleKeys
        {
            get { return this._googleKeys; }
        }

        public List<String> BingKeys
        {
            get { return this._bingKeys; }
        }

        public ImageList ImageList1
        {
            get { return this.imageList1; }
        }

        public ImageList ImageList2
        {
            get { return this.imageList2; }
        }

        public ImageList ImageList3
        {
            get { return this.imageList3; }
        }

        /// <summary>
        /// Book total shown on the bottom bar; the paging code parses this text back into a number,
        /// so it must hold a valid integer once a collection is loaded.
        /// </summary>
        public string TotBooks
        {
            get { return this.toolStripLabel3.Text; }
            set { this.toolStripLabel3.Text = value; }
        }

        /// <summary>
        /// Read-only views of the sort state; only the sort methods of this class change the fields
        /// behind them.
        /// </summary>
        public bool ViewSortingOrder
        {
            get { return this.viewSortingOrder; }
        }

        public int ViewSortingColumn
        {
            get { return this.viewSortingColumn; }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the image lists and context
        /// menus created with it, then disposes the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. Several menu and context items share one handler with a toolbar button;
        /// for example New Collection and toolStripButton1 both use toolStripButton1_Click, so a
        /// change to a handler applies to all of them. The four bottom text boxes share the
        /// textBox1_* handlers and keep their placeholder in Tag as well as in Text. listView1 is
        /// owner-drawn, so its drawing handlers paint every cell. The page-size combo offers 25,
        /// 50, 100 and 250. toolStripLabel9 starts as four spaces.
        /// </summary>
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.collectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newCollectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCollectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCollectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importBooksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.newBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyBooksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addBookFromWebToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteBooksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.sortByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.authorToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.publisherToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ratingToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.addingDateToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lastModifiedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN10ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN13ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.orderByToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ascendingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.descendingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.titleToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.authorToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.publisherToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ratingToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.freeSearchToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tablesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.authorsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.genresToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.publishersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton9 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.iconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
            this.titleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.authorToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.publisherToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ratingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addingDateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastModifiedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN13ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.orderByToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ascendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.titleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.authorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publisherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ratingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.freeSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButton5 = new System.Windows.Forms.ToolStripDropDownButton();
            this.authorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.genresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.publishersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.listView1 = new DBListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox3 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox4 = new System.Windows.Forms.ToolStripTextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog3 = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton12 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBox5 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripButton11 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton13 = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newCollectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openColletionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportCollectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importBooksToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.newBookToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyBooksToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addBookFromWebToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteBooksToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.titleToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.authorToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.genreToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.publisherToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tagToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.ratingToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.addingDateToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.lastModifiedToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN10ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.iSBN13ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.ascendingToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.descendingToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collectionToolStripMenuItem,
            this.toolStripMenuItem2,
            this.viewToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.tablesToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(961, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // collectionToolStripMenuItem
            // 
            this.collectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newCollectionToolStripMenuItem,
            this.openCollectionToolStripMenuItem,
            this.exportCollectionToolStripMenuItem,
            this.importBooksToolStripMenuItem,
            this.toolStripSeparator5,
            this.exitToolStripMenuItem});
            this.collectionToolStripMenuItem.Name = "collectionToolStripMenuItem";
            this.collectionToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.collectionToolStripMenuItem.Text = "Collection";
            // 
            // newCollectionToolStripMenuItem
            // 
            this.newCollectionToolStripMenuItem.Name = "newCollectionToolStripMenuItem";
            this.newCollectionToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.newCollectionToolStripMenuItem.Text = "New Collection";
            this.newCollectionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // openCollectionToolStripMenuItem
            // 
            this.openCollectionToolStripMenuItem.Name = "openCollectionToolStripMenuItem";
            this.openCollectionToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.openCollectionToolStripMenuItem.Text = "Open Collection";
            this.openCollectionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // exportCollectionToolStripMenuItem
            // 
            this.exportCollectionToolStripMenuItem.Name = "exportCollectionToolStripMenuItem";
            this.exportCollectionToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.exportCollectionToolStripMenuItem.Text = "Export Collection";
            this.exportCollectionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // importBooksToolStripMenuItem
            // 
            this.importBooksToolStripMenuItem.Name = "importBooksToolStripMenuItem";
            this.importBooksToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.importBooksToolStripMenuItem.Text = "Import Books";
            this.importBooksToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(161, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newBookToolStripMenuItem,
            this.editBookToolStripMenuItem,
            this.copyBooksToolStripMenuItem,
            this.addBookFromWebToolStripMenuItem,
            this.deleteBooksToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(46, 20);
            this.toolStripMenuItem2.Text = "Book";
            // 
            // newBookToolStripMenuItem
            // 
            this.newBookToolStripMenuItem.Name = "newBookToolStripMenuItem";
            this.newBookToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.newBookToolStripMenuItem.Text = "New Book";
            this.newBookToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // editBookToolStripMenuItem
            // 
            this.editBookToolStripMenuItem.Name = "editBookToolStripMenuItem";
            this.editBookToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.editBookToolStripMenuItem.Text = "Edit Book";
            this.editBookToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // copyBooksToolStripMenuItem
            // 
            this.copyBooksToolStripMenuItem.Name = "copyBooksToolStripMenuItem";
            this.copyBooksToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyBooksToolStripMenuItem.Text = "Copy Book(s)";
            this.copyBooksToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // addBookFromWebToolStripMenuItem
            // 
            this.addBookFromWebToolStripMenuItem.Name = "addBookFromWebToolStripMenuItem";
            this.addBookFromWebToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.addBookFromWebToolStripMenuItem.Text = "Add Book From Web";
            this.addBookFromWebToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // deleteBooksToolStripMenuItem
            // 
            this.deleteBooksToolStripMenuItem.Name = "deleteBooksToolStripMenuItem";
            this.deleteBooksToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.deleteBooksToolStripMenuItem.Text = "Delete Book(s)";
            this.deleteBooksToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconsToolStripMenuItem,
            this.smallIconsToolStripMenuItem1,
            this.detailsToolStripMenuItem1,
            this.toolStripSeparator7,
            this.sortByToolStripMenuItem,
            this.orderByToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // largeIconsToolStripMenuItem
            // 
            this.largeIconsToolStripMenuItem.Checked = true;
            this.largeIconsToolStripMenuItem.CheckOnClick = true;
            this.largeIconsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.largeIconsToolStripMenuItem.Name = "largeIconsToolStripMenuItem";
            this.largeIconsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.largeIconsToolStripMenuItem.Text = "Large Icons";
            this.largeIconsToolStripMenuItem.Click += new System.EventHandler(this.iconsToolStripMenuItem_Click);
            // 
            // smallIconsToolStripMenuItem1
            // 
            this.smallIconsToolStripMenuItem1.CheckOnClick = true;
            this.smallIconsToolStripMenuItem1.Name = "smallIconsToolStripMenuItem1";
            this.smallIconsToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.smallIconsToolStripMenuItem1.Text = "Small Icons";
            this.smallIconsToolStripMenuItem1.Click += new System.EventHandler(this.smallIconsToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem1
            // 
            this.detailsToolStripMenuItem1.CheckOnClick = true;
            this.detailsToolStripMenuItem1.Name = "detailsToolStripMenuItem1";
            this.detailsToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.detailsToolStripMenuItem1.Text = "Details";
            this.detailsToolStripMenuItem1.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(131, 6);
            // 
            // sortByToolStripMenuItem
            // 
            this.sortByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titleToolStripMenuItem2,
            this.authorToolStripMenuItem2,
            this.genreToolStripMenuItem2,
            this.publisherToolStripMenuItem2,
            this.tagToolStripMenuItem2,
            this.ratingToolStripMenuItem2,
            this.languageToolStripMenuItem2,
            this.addingDateToolStripMenuItem1,
            this.lastModifiedToolStripMenuItem1,
            this.iSBN10ToolStripMenuItem1,
            this.iSBN13ToolStripMenuItem1});
            this.sortByToolStripMenuItem.Name = "sortByToolStripMenuItem";
            this.sortByToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.sortByToolStripMenuItem.Text = "Sort by";
            // 
            // titleToolStripMenuItem2
            // 
            this.titleToolStripMenuItem2.Checked = true;
            this.titleToolStripMenuItem2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.titleToolStripMenuItem2.Name = "titleToolStripMenuItem2";
            this.titleToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.titleToolStripMenuItem2.Text = "Title";
            this.titleToolStripMenuItem2.Click += new System.EventHandler(this.titleToolStripMenuItem1_Click);
            // 
            // authorToolStripMenuItem2
            // 
            this.authorToolStripMenuItem2.Name = "authorToolStripMenuItem2";
            this.authorToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.authorToolStripMenuItem2.Text = "Author";
            this.authorToolStripMenuItem2.Click += new System.EventHandler(this.authorToolStripMenuItem1_Click);
            // 
            // genreToolStripMenuItem2
            // 
            this.genreToolStripMenuItem2.Name = "genreToolStripMenuItem2";
            this.genreToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.genreToolStripMenuItem2.Text = "Genre";
            this.genreToolStripMenuItem2.Click += new System.EventHandler(this.genreToolStripMenuItem1_Click);
            // 
            // publisherToolStripMenuItem2
            // 
            this.publisherToolStripMenuItem2.Name = "publisherToolStripMenuItem2";
            this.publisherToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.publisherToolStripMenuItem2.Text = "Publisher";
            this.publisherToolStripMenuItem2.Click += new System.EventHandler(this.publisherToolStripMenuItem1_Click);
            // 
            // tagToolStripMenuItem2
            // 
            this.tagToolStripMenuItem2.Name = "tagToolStripMenuItem2";
            this.tagToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.tagToolStripMenuItem2.Text = "Tag";
            this.tagToolStripMenuItem2.Click += new System.EventHandler(this.tagToolStripMenuItem1_Click);
            // 
            // ratingToolStripMenuItem2
            // 
            this.ratingToolStripMenuItem2.Name = "ratingToolStripMenuItem2";
            this.ratingToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.ratingToolStripMenuItem2.Text = "Rating";
            this.ratingToolStripMenuItem2.Click += new System.EventHandler(this.ratingToolStripMenuItem1_Click);
            // 
            // languageToolStripMenuItem2
            // 
            this.languageToolStripMenuItem2.Name = "languageToolStripMenuItem2";
            this.languageToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.languageToolStripMenuItem2.Text = "Language";
            this.languageToolStripMenuItem2.Click += new System.EventHandler(this.languageToolStripMenuItem1_Click);
            // 
            // addingDateToolStripMenuItem1
            // 
            this.addingDateToolStripMenuItem1.Name = "addingDateToolStripMenuItem1";
            this.addingDateToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.addingDateToolStripMenuItem1.Text = "Adding Date";
            this.addingDateToolStripMenuItem1.Click += new System.EventHandler(this.addingDateToolStripMenuItem_Click);
            // 
            // lastModifiedToolStripMenuItem1
            // 
            this.lastModifiedToolStripMenuItem1.Name = "lastModifiedToolStripMenuItem1";
            this.lastModifiedToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.lastModifiedToolStripMenuItem1.Text = "Last Modified";
            this.lastModifiedToolStripMenuItem1.Click += new System.EventHandler(this.lastModifiedToolStripMenuItem_Click);
            // 
            // iSBN10ToolStripMenuItem1
            // 
            this.iSBN10ToolStripMenuItem1.Name = "iSBN10ToolStripMenuItem1";
            this.iSBN10ToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.iSBN10ToolStripMenuItem1.Text = "ISBN-10";
            this.iSBN10ToolStripMenuItem1.Click += new System.EventHandler(this.iSBN10ToolStripMenuItem_Click);
            // 
            // iSBN13ToolStripMenuItem1
            // 
            this.iSBN13ToolStripMenuItem1.Name = "iSBN13ToolStripMenuItem1";
            this.iSBN13ToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.iSBN13ToolStripMenuItem1.Text = "ISBN-13";
            this.iSBN13ToolStripMenuItem1.Click += new System.EventHandler(this.iSBN13ToolStripMenuItem_Click);
            // 
            // orderByToolStripMenuItem
            // 
            this.orderByToolStripMenuItem.CheckOnClick = true;
            this.orderByToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ascendingToolStripMenuItem1,
            this.descendingToolStripMenuItem1});
            this.orderByToolStripMenuItem.Name = "orderByToolStripMenuItem";
            this.orderByToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.orderByToolStripMenuItem.Text = "Order by";
            // 
            // ascendingToolStripMenuItem1
            // 
            this.ascendingToolStripMenuItem1.Checked = true;
            this.ascendingToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ascendingToolStripMenuItem1.Name = "ascendingToolStripMenuItem1";
            this.ascendingToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.ascendingToolStripMenuItem1.Text = "Ascending";
            this.ascendingToolStripMenuItem1.Click += new System.EventHandler(this.ascendingToolStripMenuItem_Click);
            // 
            // descendingToolStripMenuItem1
            // 
            this.descendingToolStripMenuItem1.CheckOnClick = true;
            this.descendingToolStripMenuItem1.Name = "descendingToolStripMenuItem1";
            this.descendingToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.descendingToolStripMenuItem1.Text = "Descending";
            this.descendingToolStripMenuItem1.Click += new System.EventHandler(this.descendingToolStripMenuItem_Click);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titleToolStripMenuItem3,
            this.authorToolStripMenuItem3,
            this.publisherToolStripMenuItem3,
            this.genreToolStripMenuItem3,
            this.languageToolStripMenuItem3,
            this.ratingToolStripMenuItem3,
            this.tagToolStripMenuItem3,
            this.formatToolStripMenuItem1,
            this.toolStripSeparator8,
            this.freeSearchToolStripMenuItem1});
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.searchToolStripMenuItem.Text = "Search";
            // 
            // titleToolStripMenuItem3
            // 
            this.titleToolStripMenuItem3.Name = "titleToolStripMenuItem3";
            this.titleToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.titleToolStripMenuItem3.Text = "Title";
            this.titleToolStripMenuItem3.Click += new System.EventHandler(this.titleToolStripMenuItem_Click);
            // 
            // authorToolStripMenuItem3
            // 
            this.authorToolStripMenuItem3.Name = "authorToolStripMenuItem3";
            this.authorToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.authorToolStripMenuItem3.Text = "Author";
            this.authorToolStripMenuItem3.Click += new System.EventHandler(this.authorToolStripMenuItem_Click);
            // 
            // publisherToolStripMenuItem3
            // 
            this.publisherToolStripMenuItem3.Name = "publisherToolStripMenuItem3";
            this.publisherToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.publisherToolStripMenuItem3.Text = "Publisher";
            this.publisherToolStripMenuItem3.Click += new System.EventHandler(this.publisherToolStripMenuItem_Click);
            // 
            // genreToolStripMenuItem3
            // 
            this.genreToolStripMenuItem3.Name = "genreToolStripMenuItem3";
            this.genreToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.genreToolStripMenuItem3.Text = "Genre";
            this.genreToolStripMenuItem3.Click += new System.EventHandler(this.genreToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem3
            // 
            this.languageToolStripMenuItem3.Name = "languageToolStripMenuItem3";
            this.languageToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.languageToolStripMenuItem3.Text = "Language";
            this.languageToolStripMenuItem3.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // ratingToolStripMenuItem3
            // 
            this.ratingToolStripMenuItem3.Name = "ratingToolStripMenuItem3";
            this.ratingToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.ratingToolStripMenuItem3.Text = "Rating";
            this.ratingToolStripMenuItem3.Click += new System.EventHandler(this.ratingToolStripMenuItem_Click);
            // 
            // tagToolStripMenuItem3
            // 
            this.tagToolStripMenuItem3.Name = "tagToolStripMenuItem3";
            this.tagToolStripMenuItem3.Size = new System.Drawing.Size(134, 22);
            this.tagToolStripMenuItem3.Text = "Tag";
            this.tagToolStripMenuItem3.Click += new System.EventHandler(this.tagToolStripMenuItem_Click);
            // 
            // formatToolStripMenuItem1
            // 
            this.formatToolStripMenuItem1.Name = "formatToolStripMenuItem1";
            this.formatToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.formatToolStripMenuItem1.Text = "Format";
            this.formatToolStripMenuItem1.Click += new System.EventHandler(this.formatToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(131, 6);
            // 
            // freeSearchToolStripMenuItem1
            // 
            this.freeSearchToolStripMenuItem1.Name = "freeSearchToolStripMenuItem1";
            this.freeSearchToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.freeSearchToolStripMenuItem1.Text = "Free Search";
            this.freeSearchToolStripMenuItem1.Click += new System.EventHandler(this.freeSearchToolStripMenuItem_Click);
            // 
            // tablesToolStripMenuItem
            // 
            this.tablesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.authorsToolStripMenuItem1,
            this.genresToolStripMenuItem1,
            this.publishersToolStripMenuItem,
            this.tagsToolStripMenuItem});
            this.tablesToolStripMenuItem.Name = "tablesToolStripMenuItem";
            this.tablesToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.tablesToolStripMenuItem.Text = "Tables";
            // 
            // authorsToolStripMenuItem1
            // 
            this.authorsToolStripMenuItem1.Name = "authorsToolStripMenuItem1";
            this.authorsToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.authorsToolStripMenuItem1.Text = "Authors";
            this.authorsToolStripMenuItem1.Click += new System.EventHandler(this.authorsToolStripMenuItem_Click);
            // 
            // genresToolStripMenuItem1
            // 
            this.genresToolStripMenuItem1.Name = "genresToolStripMenuItem1";
            this.genresToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.genresToolStripMenuItem1.Text = "Genres";
            this.genresToolStripMenuItem1.Click += new System.EventHandler(this.genresToolStripMenuItem_Click);
            // 
            // publishersToolStripMenuItem
            // 
            this.publishersToolStripMenuItem.Name = "publishersToolStripMenuItem";
            this.publishersToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.publishersToolStripMenuItem.Text = "Publishers";
            this.publishersToolStripMenuItem.Click += new System.EventHandler(this.publishersToolStripMenuItem_Click);
            // 
            // tagsToolStripMenuItem
            // 
            this.tagsToolStripMenuItem.Name = "tagsToolStripMenuItem";
            this.tagsToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.tagsToolStripMenuItem.Text = "Tags";
            this.tagsToolStripMenuItem.Click += new System.EventHandler(this.tagsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.aboutToolStripMenuItem.Text = "About TalsaTro...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripButton9,
            this.toolStripSeparator1,
            this.toolStripButton4,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripButton7,
            this.toolStripButton8,
            this.toolStripSeparator2,
            this.toolStripDropDownButton1,
            this.toolStripDropDownButton2,
            this.toolStripSeparator3,
            this.toolStripDropDownButton4,
            this.toolStripDropDownButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(961, 27);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton1.Text = "new collection";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton2.Text = "open collection";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton3.Text = "export collection";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton9
            // 
            this.toolStripButton9.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton9.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton9.Image")));
            this.toolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton9.Name = "toolStripButton9";
            this.toolStripButton9.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton9.Text = "import books";
            this.toolStripButton9.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton4.Text = "new book";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton5.Text = "edit book";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton6.Text = "copy book(s) to";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton7.Text = "add book from web";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton8.Image")));
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(24, 24);
            this.toolStripButton8.Text = "delete book(s)";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconsToolStripMenuItem,
            this.smallIconsToolStripMenuItem,
            this.detailsToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton1.Text = "view";
            this.toolStripDropDownButton1.ToolTipText = "view mode";
            // 
            // iconsToolStripMenuItem
            // 
            this.iconsToolStripMenuItem.Checked = true;
            this.iconsToolStripMenuItem.CheckOnClick = true;
            this.iconsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.iconsToolStripMenuItem.Name = "iconsToolStripMenuItem";
            this.iconsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.iconsToolStripMenuItem.Text = "Large Icons";
            this.iconsToolStripMenuItem.ToolTipText = "large icons view";
            this.iconsToolStripMenuItem.Click += new System.EventHandler(this.iconsToolStripMenuItem_Click);
            // 
            // smallIconsToolStripMenuItem
            // 
            this.smallIconsToolStripMenuItem.CheckOnClick = true;
            this.smallIconsToolStripMenuItem.Name = "smallIconsToolStripMenuItem";
            this.smallIconsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.smallIconsToolStripMenuItem.Text = "Small Icons";
            this.smallIconsToolStripMenuItem.Click += new System.EventHandler(this.smallIconsToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.CheckOnClick = true;
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.ToolTipText = "details view";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton2
            // 
            this.toolStripDropDownButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titleToolStripMenuItem1,
            this.authorToolStripMenuItem1,
            this.genreToolStripMenuItem1,
            this.publisherToolStripMenuItem1,
            this.tagToolStripMenuItem1,
            this.ratingToolStripMenuItem1,
            this.languageToolStripMenuItem1,
            this.addingDateToolStripMenuItem,
            this.lastModifiedToolStripMenuItem,
            this.iSBN10ToolStripMenuItem,
            this.iSBN13ToolStripMenuItem,
            this.toolStripSeparator14,
            this.orderByToolStripMenuItem1});
            this.toolStripDropDownButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton2.Image")));
            this.toolStripDropDownButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
            this.toolStripDropDownButton2.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton2.Text = "sort";
            this.toolStripDropDownButton2.ToolTipText = "sort books by...";
            // 
            // titleToolStripMenuItem1
            // 
            this.titleToolStripMenuItem1.Checked = true;
            this.titleToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.titleToolStripMenuItem1.Name = "titleToolStripMenuItem1";
            this.titleToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.titleToolStripMenuItem1.Text = "Title";
            this.titleToolStripMenuItem1.ToolTipText = "sort by title";
            this.titleToolStripMenuItem1.Click += new System.EventHandler(this.titleToolStripMenuItem1_Click);
            // 
            // authorToolStripMenuItem1
            // 
            this.authorToolStripMenuItem1.Name = "authorToolStripMenuItem1";
            this.authorToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.authorToolStripMenuItem1.Text = "Author";
            this.authorToolStripMenuItem1.ToolTipText = "sort by author";
            this.authorToolStripMenuItem1.Click += new System.EventHandler(this.authorToolStripMenuItem1_Click);
            // 
            // genreToolStripMenuItem1
            // 
            this.genreToolStripMenuItem1.Name = "genreToolStripMenuItem1";
            this.genreToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.genreToolStripMenuItem1.Text = "Genre";
            this.genreToolStripMenuItem1.ToolTipText = "sort by genre";
            this.genreToolStripMenuItem1.Click += new System.EventHandler(this.genreToolStripMenuItem1_Click);
            // 
            // publisherToolStripMenuItem1
            // 
            this.publisherToolStripMenuItem1.Name = "publisherToolStripMenuItem1";
            this.publisherToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.publisherToolStripMenuItem1.Text = "Publisher";
            this.publisherToolStripMenuItem1.ToolTipText = "sort by publisher";
            this.publisherToolStripMenuItem1.Click += new System.EventHandler(this.publisherToolStripMenuItem1_Click);
            // 
            // tagToolStripMenuItem1
            // 
            this.tagToolStripMenuItem1.Name = "tagToolStripMenuItem1";
            this.tagToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.tagToolStripMenuItem1.Text = "Tag";
            this.tagToolStripMenuItem1.ToolTipText = "sort by tag";
            this.tagToolStripMenuItem1.Click += new System.EventHandler(this.tagToolStripMenuItem1_Click);
            // 
            // ratingToolStripMenuItem1
            // 
            this.ratingToolStripMenuItem1.Name = "ratingToolStripMenuItem1";
            this.ratingToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.ratingToolStripMenuItem1.Text = "Rating";
            this.ratingToolStripMenuItem1.ToolTipText = "sort by rating";
            this.ratingToolStripMenuItem1.Click += new System.EventHandler(this.ratingToolStripMenuItem1_Click);
            // 
            // languageToolStripMenuItem1
            // 
            this.languageToolStripMenuItem1.Name = "languageToolStripMenuItem1";
            this.languageToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.languageToolStripMenuItem1.Text = "Language";
            this.languageToolStripMenuItem1.ToolTipText = "sort by language";
            this.languageToolStripMenuItem1.Click += new System.EventHandler(this.languageToolStripMenuItem1_Click);
            // 
            // addingDateToolStripMenuItem
            // 
            this.addingDateToolStripMenuItem.Name = "addingDateToolStripMenuItem";
            this.addingDateToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.addingDateToolStripMenuItem.Text = "Adding Date";
            this.addingDateToolStripMenuItem.ToolTipText = "sort by adding date";
            this.addingDateToolStripMenuItem.Click += new System.EventHandler(this.addingDateToolStripMenuItem_Click);
            // 
            // lastModifiedToolStripMenuItem
            // 
            this.lastModifiedToolStripMenuItem.Name = "lastModifiedToolStripMenuItem";
            this.lastModifiedToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.lastModifiedToolStripMenuItem.Text = "Last Modified";
            this.lastModifiedToolStripMenuItem.ToolTipText = "sort by last modified";
            this.lastModifiedToolStripMenuItem.Click += new System.EventHandler(this.lastModifiedToolStripMenuItem_Click);
            // 
            // iSBN10ToolStripMenuItem
            // 
            this.iSBN10ToolStripMenuItem.Name = "iSBN10ToolStripMenuItem";
            this.iSBN10ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.iSBN10ToolStripMenuItem.Text = "ISBN-10";
            this.iSBN10ToolStripMenuItem.ToolTipText = "sort by isbn-10";
            this.iSBN10ToolStripMenuItem.Click += new System.EventHandler(this.iSBN10ToolStripMenuItem_Click);
            // 
            // iSBN13ToolStripMenuItem
            // 
            this.iSBN13ToolStripMenuItem.Name = "iSBN13ToolStripMenuItem";
            this.iSBN13ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.iSBN13ToolStripMenuItem.Text = "ISBN-13";
            this.iSBN13ToolStripMenuItem.ToolTipText = "sort by isbn-13";
            this.iSBN13ToolStripMenuItem.Click += new System.EventHandler(this.iSBN13ToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(143, 6);
            // 
            // orderByToolStripMenuItem1
            // 
            this.orderByToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ascendingToolStripMenuItem,
            this.descendingToolStripMenuItem});
            this.orderByToolStripMenuItem1.Name = "orderByToolStripMenuItem1";
            this.orderByToolStripMenuItem1.Size = new System.Drawing.Size(146, 22);
            this.orderByToolStripMenuItem1.Text = "Order By";
            // 
            // ascendingToolStripMenuItem
            // 
            this.ascendingToolStripMenuItem.Checked = true;
            this.ascendingToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ascendingToolStripMenuItem.Name = "ascendingToolStripMenuItem";
            this.ascendingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.ascendingToolStripMenuItem.Text = "Ascending";
            this.ascendingToolStripMenuItem.ToolTipText = "sort by ascending order";
            this.ascendingToolStripMenuItem.Click += new System.EventHandler(this.ascendingToolStripMenuItem_Click);
            // 
            // descendingToolStripMenuItem
            // 
            this.descendingToolStripMenuItem.Name = "descendingToolStripMenuItem";
            this.descendingToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.descendingToolStripMenuItem.Text = "Descending";
            this.descendingToolStripMenuItem.ToolTipText = "sort by descending order";
            this.descendingToolStripMenuItem.Click += new System.EventHandler(this.descendingToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // toolStripDropDownButton4
            // 
            this.toolStripDropDownButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titleToolStripMenuItem,
            this.authorToolStripMenuItem,
            this.publisherToolStripMenuItem,
            this.genreToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.ratingToolStripMenuItem,
            this.tagToolStripMenuItem,
            this.formatToolStripMenuItem,
            this.toolStripSeparator4,
            this.freeSearchToolStripMenuItem});
            this.toolStripDropDownButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton4.Image")));
            this.toolStripDropDownButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton4.Name = "toolStripDropDownButton4";
            this.toolStripDropDownButton4.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton4.Text = "search books by...";
            // 
            // titleToolStripMenuItem
            // 
            this.titleToolStripMenuItem.Name = "titleToolStripMenuItem";
            this.titleToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.titleToolStripMenuItem.Text = "Title";
            this.titleToolStripMenuItem.ToolTipText = "search by title";
            this.titleToolStripMenuItem.Click += new System.EventHandler(this.titleToolStripMenuItem_Click);
            // 
            // authorToolStripMenuItem
            // 
            this.authorToolStripMenuItem.Name = "authorToolStripMenuItem";
            this.authorToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.authorToolStripMenuItem.Text = "Author";
            this.authorToolStripMenuItem.ToolTipText = "search by author";
            this.authorToolStripMenuItem.Click += new System.EventHandler(this.authorToolStripMenuItem_Click);
            // 
            // publisherToolStripMenuItem
            // 
            this.publisherToolStripMenuItem.Name = "publisherToolStripMenuItem";
            this.publisherToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.publisherToolStripMenuItem.Text = "Publisher";
            this.publisherToolStripMenuItem.ToolTipText = "search by publisher";
            this.publisherToolStripMenuItem.Click += new System.EventHandler(this.publisherToolStripMenuItem_Click);
            // 
            // genreToolStripMenuItem
            // 
            this.genreToolStripMenuItem.Name = "genreToolStripMenuItem";
            this.genreToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.genreToolStripMenuItem.Text = "Genre";
            this.genreToolStripMenuItem.ToolTipText = "search by genre";
            this.genreToolStripMenuItem.Click += new System.EventHandler(this.genreToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.languageToolStripMenuItem.Text = "Language";
            this.languageToolStripMenuItem.ToolTipText = "search by language";
            this.languageToolStripMenuItem.Click += new System.EventHandler(this.languageToolStripMenuItem_Click);
            // 
            // ratingToolStripMenuItem
            // 
            this.ratingToolStripMenuItem.Name = "ratingToolStripMenuItem";
            this.ratingToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.ratingToolStripMenuItem.Text = "Rating";
            this.ratingToolStripMenuItem.ToolTipText = "search by rating";
            this.ratingToolStripMenuItem.Click += new System.EventHandler(this.ratingToolStripMenuItem_Click);
            // 
            // tagToolStripMenuItem
            // 
            this.tagToolStripMenuItem.Name = "tagToolStripMenuItem";
            this.tagToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.tagToolStripMenuItem.Text = "Tag";
            this.tagToolStripMenuItem.ToolTipText = "search by tag";
            this.tagToolStripMenuItem.Click += new System.EventHandler(this.tagToolStripMenuItem_Click);
            // 
            // formatToolStripMenuItem
            // 
            this.formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            this.formatToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.formatToolStripMenuItem.Text = "Format";
            this.formatToolStripMenuItem.ToolTipText = "search by format";
            this.formatToolStripMenuItem.Click += new System.EventHandler(this.formatToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(131, 6);
            // 
            // freeSearchToolStripMenuItem
            // 
            this.freeSearchToolStripMenuItem.Name = "freeSearchToolStripMenuItem";
            this.freeSearchToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.freeSearchToolStripMenuItem.Text = "Free Search";
            this.freeSearchToolStripMenuItem.ToolTipText = "free search";
            this.freeSearchToolStripMenuItem.Click += new System.EventHandler(this.freeSearchToolStripMenuItem_Click);
            // 
            // toolStripDropDownButton5
            // 
            this.toolStripDropDownButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.authorsToolStripMenuItem,
            this.genresToolStripMenuItem,
            this.publishersToolStripMenuItem1,
            this.tagsToolStripMenuItem1});
            this.toolStripDropDownButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton5.Image")));
            this.toolStripDropDownButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton5.Name = "toolStripDropDownButton5";
            this.toolStripDropDownButton5.Size = new System.Drawing.Size(33, 24);
            this.toolStripDropDownButton5.Text = "general tables";
            this.toolStripDropDownButton5.ToolTipText = "general tables";
            // 
            // authorsToolStripMenuItem
            // 
            this.authorsToolStripMenuItem.Name = "authorsToolStripMenuItem";
            this.authorsToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.authorsToolStripMenuItem.Text = "Authors";
            this.authorsToolStripMenuItem.Click += new System.EventHandler(this.authorsToolStripMenuItem_Click);
            // 
            // genresToolStripMenuItem
            // 
            this.genresToolStripMenuItem.Name = "genresToolStripMenuItem";
            this.genresToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.genresToolStripMenuItem.Text = "Genres";
            this.genresToolStripMenuItem.Click += new System.EventHandler(this.genresToolStripMenuItem_Click);
            // 
            // publishersToolStripMenuItem1
            // 
            this.publishersToolStripMenuItem1.Name = "publishersToolStripMenuItem1";
            this.publishersToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.publishersToolStripMenuItem1.Text = "Publishers";
            this.publishersToolStripMenuItem1.Click += new System.EventHandler(this.publishersToolStripMenuItem_Click);
            // 
            // tagsToolStripMenuItem1
            // 
            this.tagsToolStripMenuItem1.Name = "tagsToolStripMenuItem1";
            this.tagsToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
            this.tagsToolStripMenuItem1.Text = "Tags";
            this.tagsToolStripMenuItem1.Click += new System.EventHandler(this.tagsToolStripMenuItem_Click);
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listView1.FullRowSelect = true;
            this.listView1.LabelWrap = false;
            this.listView1.Location = new System.Drawing.Point(0, 63);
            this.listView1.Name = "listView1";
            this.listView1.OwnerDraw = true;
            this.listView1.ShowGroups = false;
            this.listView1.ShowItemToolTips = true;
            this.listView1.Size = new System.Drawing.Size(961, 389);
            this.listView1.TabIndex = 13;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
            this.listView1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listView1_DrawColumnHeader);
            this.listView1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView1_DrawItem);
            this.listView1.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listView1_DrawSubItem);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Title";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Author";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Rating";
            this.columnHeader3.Width = 106;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Adding Date";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Genre";
            this.columnHeader5.Width = 120;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Publisher";
            this.columnHeader6.Width = 120;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Language";
            this.columnHeader7.Width = 90;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "ISBN-10";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "ISBN-13";
            this.columnHeader9.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Tag";
            this.columnHeader10.Width = 120;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "TalsaTro Collections (*.db)|*.db";
            this.openFileDialog1.Title = "Choose the collection to copy the book(s) to";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "00.png");
            this.imageList2.Images.SetKeyName(1, "05.png");
            this.imageList2.Images.SetKeyName(2, "10.png");
            this.imageList2.Images.SetKeyName(3, "15.png");
            this.imageList2.Images.SetKeyName(4, "20.png");
            this.imageList2.Images.SetKeyName(5, "25.png");
            this.imageList2.Images.SetKeyName(6, "30.png");
            this.imageList2.Images.SetKeyName(7, "35.png");
            this.imageList2.Images.SetKeyName(8, "40.png");
            this.imageList2.Images.SetKeyName(9, "45.png");
            this.imageList2.Images.SetKeyName(10, "50.png");
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripLabel2,
            this.toolStripLabel3,
            this.toolStripSeparator9,
            this.toolStripLabel4,
            this.toolStripTextBox1,
            this.toolStripSeparator10,
            this.toolStripLabel5,
            this.toolStripTextBox2,
            this.toolStripSeparator11,
            this.toolStripLabel6,
            this.toolStripTextBox3,
            this.toolStripSeparator12,
            this.toolStripLabel7,
            this.toolStripTextBox4});
            this.toolStrip2.Location = new System.Drawing.Point(0, 480);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(961, 25);
            this.toolStrip2.TabIndex = 14;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(103, 22);
            this.toolStripLabel1.Text = "Collection Details";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(42, 22);
            this.toolStripLabel2.Text = "Books:";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(0, 22);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(49, 22);
            this.toolStripLabel4.Text = "Authors";
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox1.Tag = "type an author last name";
            this.toolStripTextBox1.Text = "type an author last name";
            this.toolStripTextBox1.Enter += new System.EventHandler(this.textBox1_FocusEnter);
            this.toolStripTextBox1.Leave += new System.EventHandler(this.textBox1_FocusLeave);
            this.toolStripTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.toolStripTextBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.toolStripTextBox1.Click += new System.EventHandler(this.textBox1_Click);
            this.toolStripTextBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(43, 22);
            this.toolStripLabel5.Text = "Genres";
            // 
            // toolStripTextBox2
            // 
            this.toolStripTextBox2.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            this.toolStripTextBox2.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox2.Tag = "type a genre name";
            this.toolStripTextBox2.Text = "type a genre name";
            this.toolStripTextBox2.Enter += new System.EventHandler(this.textBox1_FocusEnter);
            this.toolStripTextBox2.Leave += new System.EventHandler(this.textBox1_FocusLeave);
            this.toolStripTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.toolStripTextBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.toolStripTextBox2.Click += new System.EventHandler(this.textBox1_Click);
            this.toolStripTextBox2.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(61, 22);
            this.toolStripLabel6.Text = "Publishers";
            // 
            // toolStripTextBox3
            // 
            this.toolStripTextBox3.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.toolStripTextBox3.Name = "toolStripTextBox3";
            this.toolStripTextBox3.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox3.Tag = "type a publisher name";
            this.toolStripTextBox3.Text = "type a publisher name";
            this.toolStripTextBox3.Enter += new System.EventHandler(this.textBox1_FocusEnter);
            this.toolStripTextBox3.Leave += new System.EventHandler(this.textBox1_FocusLeave);
            this.toolStripTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.toolStripTextBox3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.toolStripTextBox3.Click += new System.EventHandler(this.textBox1_Click);
            this.toolStripTextBox3.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel7
            // 
            this.toolStripLabel7.Name = "toolStripLabel7";
            this.toolStripLabel7.Size = new System.Drawing.Size(37, 22);
            this.toolStripLabel7.Text = "Series";
            // 
            // toolStripTextBox4
            // 
            this.toolStripTextBox4.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.toolStripTextBox4.Name = "toolStripTextBox4";
            this.toolStripTextBox4.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox4.Tag = "type a serie name";
            this.toolStripTextBox4.Text = "type a serie name";
            this.toolStripTextBox4.Enter += new System.EventHandler(this.textBox1_FocusEnter);
            this.toolStripTextBox4.Leave += new System.EventHandler(this.textBox1_FocusLeave);
            this.toolStripTextBox4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.toolStripTextBox4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.toolStripTextBox4.Click += new System.EventHandler(this.textBox1_Click);
            this.toolStripTextBox4.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Database File(*.db)|*.db";
            this.saveFileDialog1.Title = "New Collection";
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "TalsaTro Collections (*.db)|*.db";
            this.openFileDialog2.Title = "Open Collection";
            this.openFileDialog2.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog2_FileOk);
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.DefaultExt = "xml";
            this.saveFileDialog2.Filter = "XML Files(*.xml)|*.xml|CST Files(*.txt)|*.txt";
            this.saveFileDialog2.Title = "Export Collection";
            this.saveFileDialog2.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog2_FileOk);
            // 
            // openFileDialog3
            // 
            this.openFileDialog3.Filter = "CST Files (*.txt)|*.txt";
            this.openFileDialog3.Title = "Import Books";
            this.openFileDialog3.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog3_FileOk);
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton12,
            this.toolStripButton10,
            this.toolStripLabel8,
            this.toolStripLabel9,
            this.toolStripLabel10,
            this.toolStripLabel11,
            this.toolStripLabel12,
            this.toolStripComboBox5,
            this.toolStripButton11,
            this.toolStripButton13});
            this.toolStrip3.Location = new System.Drawing.Point(0, 455);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(961, 25);
            this.toolStrip3.TabIndex = 15;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButton12
            // 
            this.toolStripButton12.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton12.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton12.Image")));
            this.toolStripButton12.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton12.Name = "toolStripButton12";
            this.toolStripButton12.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton12.Text = "toolStripButton12";
            this.toolStripButton12.Click += new System.EventHandler(this.toolStripButton12_Click);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton10.Text = "previous page";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // toolStripLabel8
            // 
            this.toolStripLabel8.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripLabel8.Name = "toolStripLabel8";
            this.toolStripLabel8.Size = new System.Drawing.Size(36, 22);
            this.toolStripLabel8.Text = "Page ";
            // 
            // toolStripLabel9
            // 
            this.toolStripLabel9.Name = "toolStripLabel9";
            this.toolStripLabel9.Size = new System.Drawing.Size(19, 22);
            this.toolStripLabel9.Text = "    ";
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Size = new System.Drawing.Size(24, 22);
            this.toolStripLabel10.Text = " of ";
            // 
            // toolStripLabel11
            // 
            this.toolStripLabel11.Name = "toolStripLabel11";
            this.toolStripLabel11.Size = new System.Drawing.Size(19, 22);
            this.toolStripLabel11.Text = "    ";
            // 
            // toolStripLabel12
            // 
            this.toolStripLabel12.Name = "toolStripLabel12";
            this.toolStripLabel12.Size = new System.Drawing.Size(91, 22);
            this.toolStripLabel12.Text = "Books per Page ";
            // 
            // toolStripComboBox5
            // 
            this.toolStripComboBox5.Items.AddRange(new object[] {
            "25",
            "50",
            "100",
            "250"});
            this.toolStripComboBox5.Name = "toolStripComboBox5";
            this.toolStripComboBox5.Size = new System.Drawing.Size(75, 25);
            this.toolStripComboBox5.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox5_SelectedIndexChanged);
            // 
            // toolStripButton11
            // 
            this.toolStripButton11.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton11.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton11.Image")));
            this.toolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton11.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripButton11.Name = "toolStripButton11";
            this.toolStripButton11.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton11.Text = "next page";
            this.toolStripButton11.Click += new System.EventHandler(this.toolStripButton11_Click);
            // 
            // toolStripButton13
            // 
            this.toolStripButton13.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton13.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton13.Image")));
            this.toolStripButton13.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton13.Name = "toolStripButton13";
            this.toolStripButton13.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton13.Text = "toolStripButton13";
            this.toolStripButton13.Click += new System.EventHandler(this.toolStripButton13_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cover2.jpg");
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(961, 13);
            this.label1.TabIndex = 16;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newCollectionToolStripMenuItem1,
            this.openColletionToolStripMenuItem,
            this.exportCollectionToolStripMenuItem1,
            this.importBooksToolStripMenuItem1,
            this.toolStripSeparator6,
            this.newBookToolStripMenuItem1,
            this.openBookToolStripMenuItem,
            this.copyBooksToToolStripMenuItem,
            this.addBookFromWebToolStripMenuItem1,
            this.deleteBooksToolStripMenuItem1,
            this.toolStripSeparator13,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(185, 280);
            // 
            // newCollectionToolStripMenuItem1
            // 
            this.newCollectionToolStripMenuItem1.Name = "newCollectionToolStripMenuItem1";
            this.newCollectionToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.newCollectionToolStripMenuItem1.Text = "New Collection";
            this.newCollectionToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // openColletionToolStripMenuItem
            // 
            this.openColletionToolStripMenuItem.Name = "openColletionToolStripMenuItem";
            this.openColletionToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.openColletionToolStripMenuItem.Text = "Open Colletion";
            this.openColletionToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // exportCollectionToolStripMenuItem1
            // 
            this.exportCollectionToolStripMenuItem1.Name = "exportCollectionToolStripMenuItem1";
            this.exportCollectionToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.exportCollectionToolStripMenuItem1.Text = "Export Collection";
            this.exportCollectionToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // importBooksToolStripMenuItem1
            // 
            this.importBooksToolStripMenuItem1.Name = "importBooksToolStripMenuItem1";
            this.importBooksToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.importBooksToolStripMenuItem1.Text = "Import Books";
            this.importBooksToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(181, 6);
            // 
            // newBookToolStripMenuItem1
            // 
            this.newBookToolStripMenuItem1.Name = "newBookToolStripMenuItem1";
            this.newBookToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.newBookToolStripMenuItem1.Text = "New Book";
            this.newBookToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // openBookToolStripMenuItem
            // 
            this.openBookToolStripMenuItem.Name = "openBookToolStripMenuItem";
            this.openBookToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.openBookToolStripMenuItem.Text = "Open Book";
            this.openBookToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // copyBooksToToolStripMenuItem
            // 
            this.copyBooksToToolStripMenuItem.Name = "copyBooksToToolStripMenuItem";
            this.copyBooksToToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.copyBooksToToolStripMenuItem.Text = "Copy Book(s) To";
            this.copyBooksToToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // addBookFromWebToolStripMenuItem1
            // 
            this.addBookFromWebToolStripMenuItem1.Name = "addBookFromWebToolStripMenuItem1";
            this.addBookFromWebToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.addBookFromWebToolStripMenuItem1.Text = "Add Book From Web";
            this.addBookFromWebToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // deleteBooksToolStripMenuItem1
            // 
            this.deleteBooksToolStripMenuItem1.Name = "deleteBooksToolStripMenuItem1";
            this.deleteBooksToolStripMenuItem1.Size = new System.Drawing.Size(184, 22);
            this.deleteBooksToolStripMenuItem1.Text = "Delete Book(s)";
            this.deleteBooksToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(181, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconsToolStripMenuItem1,
            this.smallIconsToolStripMenuItem2,
            this.detailsToolStripMenuItem2});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItem3.Text = "View";
            // 
            // largeIconsToolStripMenuItem1
            // 
            this.largeIconsToolStripMenuItem1.Name = "largeIconsToolStripMenuItem1";
            this.largeIconsToolStripMenuItem1.Size = new System.Drawing.Size(134, 22);
            this.largeIconsToolStripMenuItem1.Text = "Large Icons";
            this.largeIconsToolStripMenuItem1.Click += new System.EventHandler(this.iconsToolStripMenuItem_Click);
            // 
            // smallIconsToolStripMenuItem2
            // 
            this.smallIconsToolStripMenuItem2.Name = "smallIconsToolStripMenuItem2";
            this.smallIconsToolStripMenuItem2.Size = new System.Drawing.Size(134, 22);
            this.smallIconsToolStripMenuItem2.Text = "Small Icons";
            this.smallIconsToolStripMenuItem2.Click += new System.EventHandler(this.smallIconsToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem2
            // 
            this.detailsToolStripMenuItem2.Name = "detailsToolStripMenuItem2";
            this.detailsToolStripMenuItem2.Size = new System.Drawing.Size(134, 22);
            this.detailsToolStripMenuItem2.Text = "Details";
            this.detailsToolStripMenuItem2.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.titleToolStripMenuItem4,
            this.authorToolStripMenuItem4,
            this.genreToolStripMenuItem4,
            this.publisherToolStripMenuItem4,
            this.tagToolStripMenuItem4,
            this.ratingToolStripMenuItem4,
            this.languageToolStripMenuItem4,
            this.addingDateToolStripMenuItem2,
            this.lastModifiedToolStripMenuItem2,
            this.iSBN10ToolStripMenuItem2,
            this.iSBN13ToolStripMenuItem2});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItem4.Text = "Sort By";
            // 
            // titleToolStripMenuItem4
            // 
            this.titleToolStripMenuItem4.Name = "titleToolStripMenuItem4";
            this.titleToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.titleToolStripMenuItem4.Text = "Title";
            this.titleToolStripMenuItem4.Click += new System.EventHandler(this.titleToolStripMenuItem1_Click);
            // 
            // authorToolStripMenuItem4
            // 
            this.authorToolStripMenuItem4.Name = "authorToolStripMenuItem4";
            this.authorToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.authorToolStripMenuItem4.Text = "Author";
            this.authorToolStripMenuItem4.Click += new System.EventHandler(this.authorToolStripMenuItem1_Click);
            // 
            // genreToolStripMenuItem4
            // 
            this.genreToolStripMenuItem4.Name = "genreToolStripMenuItem4";
            this.genreToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.genreToolStripMenuItem4.Text = "Genre";
            this.genreToolStripMenuItem4.Click += new System.EventHandler(this.genreToolStripMenuItem1_Click);
            // 
            // publisherToolStripMenuItem4
            // 
            this.publisherToolStripMenuItem4.Name = "publisherToolStripMenuItem4";
            this.publisherToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.publisherToolStripMenuItem4.Text = "Publisher";
            this.publisherToolStripMenuItem4.Click += new System.EventHandler(this.publisherToolStripMenuItem1_Click);
            // 
            // tagToolStripMenuItem4
            // 
            this.tagToolStripMenuItem4.Name = "tagToolStripMenuItem4";
            this.tagToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.tagToolStripMenuItem4.Text = "Tag";
            this.tagToolStripMenuItem4.Click += new System.EventHandler(this.tagToolStripMenuItem1_Click);
            // 
            // ratingToolStripMenuItem4
            // 
            this.ratingToolStripMenuItem4.Name = "ratingToolStripMenuItem4";
            this.ratingToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.ratingToolStripMenuItem4.Text = "Rating";
            this.ratingToolStripMenuItem4.Click += new System.EventHandler(this.ratingToolStripMenuItem1_Click);
            // 
            // languageToolStripMenuItem4
            // 
            this.languageToolStripMenuItem4.Name = "languageToolStripMenuItem4";
            this.languageToolStripMenuItem4.Size = new System.Drawing.Size(146, 22);
            this.languageToolStripMenuItem4.Text = "Language";
            this.languageToolStripMenuItem4.Click += new System.EventHandler(this.languageToolStripMenuItem1_Click);
            // 
            // addingDateToolStripMenuItem2
            // 
            this.addingDateToolStripMenuItem2.Name = "addingDateToolStripMenuItem2";
            this.addingDateToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.addingDateToolStripMenuItem2.Text = "Adding Date";
            this.addingDateToolStripMenuItem2.Click += new System.EventHandler(this.addingDateToolStripMenuItem_Click);
            // 
            // lastModifiedToolStripMenuItem2
            // 
            this.lastModifiedToolStripMenuItem2.Name = "lastModifiedToolStripMenuItem2";
            this.lastModifiedToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.lastModifiedToolStripMenuItem2.Text = "Last Modified";
            this.lastModifiedToolStripMenuItem2.Click += new System.EventHandler(this.lastModifiedToolStripMenuItem_Click);
            // 
            // iSBN10ToolStripMenuItem2
            // 
            this.iSBN10ToolStripMenuItem2.Name = "iSBN10ToolStripMenuItem2";
            this.iSBN10ToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.iSBN10ToolStripMenuItem2.Text = "ISBN-10";
            this.iSBN10ToolStripMenuItem2.Click += new System.EventHandler(this.iSBN10ToolStripMenuItem_Click);
            // 
            // iSBN13ToolStripMenuItem2
            // 
            this.iSBN13ToolStripMenuItem2.Name = "iSBN13ToolStripMenuItem2";
            this.iSBN13ToolStripMenuItem2.Size = new System.Drawing.Size(146, 22);
            this.iSBN13ToolStripMenuItem2.Text = "ISBN-13";
            this.iSBN13ToolStripMenuItem2.Click += new System.EventHandler(this.iSBN13ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ascendingToolStripMenuItem2,
            this.descendingToolStripMenuItem2});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItem5.Text = "Order";
            // 
            // ascendingToolStripMenuItem2
            // 
            this.ascendingToolStripMenuItem2.Name = "ascendingToolStripMenuItem2";
            this.ascendingToolStripMenuItem2.Size = new System.Drawing.Size(136, 22);
            this.ascendingToolStripMenuItem2.Text = "Ascending";
            this.ascendingToolStripMenuItem2.Click += new System.EventHandler(this.ascendingToolStripMenuItem_Click);
            // 
            // descendingToolStripMenuItem2
            // 
            this.descendingToolStripMenuItem2.Name = "descendingToolStripMenuItem2";
            this.descendingToolStripMenuItem2.Size = new System.Drawing.Size(136, 22);
            this.descendingToolStripMenuItem2.Text = "Descending";
            this.descendingToolStripMenuItem2.Click += new System.EventHandler(this.descendingToolStripMenuItem_Click);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "bookmark.png");
            this.imageList3.Images.SetKeyName(1, "noPic.gif");
            this.imageList3.Images.SetKeyName(2, "tagcloud.jpg");
            this.imageList3.Images.SetKeyName(3, "serie.jpg");
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.AutoSize = false;
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(153, 26);
            this.contextMenuStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip2_ItemClicked);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(961, 505);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "TalsaTro";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_Closing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Sets up state once the controls exist: it loads the default collection, builds the first
        /// page and initializes page navigation. If the collection cannot be loaded, or a table
        /// lookup fails while the view is built, it closes the form instead.
        /// </summary>
        private void FirstUpdate()
        {
            // Cleared before InitView, which sets it on a lookup failure. The SelectedIndex
            // assignment just below raises toolStripComboBox5_SelectedIndexChanged, which does
            // nothing yet because toolStripLabel9 still shows its four-space designer text.
            generalTableError = false;

            // initialize comboBox
            this.toolStripComboBox5.ComboBox.SelectedIndex = 0;

            // Starts sorted by title (-1) ascending, which gives sort code 1 and matches the Title
            // and Ascending items the designer marks as checked.
            viewSortingColumn = -1;
            viewSortingOrder = true;

            // get default collection 
            if (!GetDefaultCollection())
            {
                // Without a collection there is nothing to show, so the form is closed.
                Close();
            }
            else
            {
                // assign bookshelf imagelist with collection images
                listView1.LargeImageList = this._currentCollection.LargeImageList;
                // The list view uses the collection's own image lists; the icon view handlers
                // restore SmallImageList from the collection after Details clears it.
                listView1.SmallImageList = this._currentCollection.SmallImageList;

                // Must exist before InitView, which clears and fills it.
                this.thumbList = new List<Image>();

                // InitBottomBar writes the book total to toolStripLabel3 before the page count
                // below parses it.
                this.InitBottomBar();
                this.InitView();

                // A table lookup failure during InitView ends startup here.
                if (generalTableError)
                {
                    Close();
                }
                else
                {
                    // Checks Title in both sort menus, matching viewSortingColumn -1.
                    SetSortMenuItemsState(0);
                    // Hides the image margins on the top menus; the search and general-tables
                    // dropdowns also lose their check margins.
                    foreach (ToolStripMenuItem item in this.menuStrip1.Items)
                    {
                        (item.DropDown as ToolStripDropDownMenu).ShowImageMargin = false;
                    }
                    (this.toolStripDropDownButton4.DropDown as ToolStripDropDownMenu).ShowCheckMargin = false;
                    (this.toolStripDropDownButton4.DropDown as ToolStripDropDownMenu).ShowImageMargin = false;
                    (this.toolStripDropDownButton5.DropDown as ToolStripDropDownMenu).ShowCheckMargin = false;
                    (this.toolStripDropDownButton5.DropDown as ToolStripDropDownMenu).ShowImageMargin = false;


                    // init page navigation with firs value of books x page
                    this.toolStripLabel9.Text = "1";
                    // The page count is (total - 1) / pageSize + 1 in integer division. 51 books
                    // at 25 per page give 50/25 + 1 = 3 pages, 50 books give 2, and an empty
                    // collection gives -1/25 = 0, which makes 1 page.
                    long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                    long nPages = ((Convert.ToInt64(this.toolStripLabel3.Text) - 1) / booksxPage);
                    nPages += 1;
                    this.toolStripLabel11.Text = nPages.ToString();
                    // On the first page, previous and first are off; next and last are on only
                    // when there is more than one page.
                    this.toolStripButton10.Enabled = false;
                    this.toolStripButton12.Enabled = false;
                    if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                        this.toolStripButton11.Enabled = true;
                    else
                        this.toolStripButton11.Enabled = false;
                    if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                        this.toolStripButton13.Enabled = true;
                    else
                        this.toolStripButton13.Enabled = false;

                    // The key lists start empty; CheckKeyValid fetches keys on first use.
                    this._googleKeys = new List<String>();
                    this._bingKeys = new List<String>();

                    this.stopListViewRedraw = false;
                    this.isUpdateBottomBar = false;
                    this.isLocalFieldChosen = false;
                    this.isFocusToTooltip = false;
                    this.isClosing = false;
                }
            }
        }

        /// <summary>
        /// Appends one list item for each row of the collection's "book collection" table, as last
        /// fetched by GetBookCollection, and rebuilds thumbList to match. The method only adds
        /// items, so callers clear listView1.Items first. It empties the table at the end, so every
        /// rebuild needs a fresh fetch.
        /// </summary>
        private void InitView()
        {
            int rowIndex;

            this.thumbList.Clear();

            // get collection DataTable
            DataRowCollection drbc = this._currentCollection.CollectionDataSet.Tables["book collection"].Rows;

            // retrieve image list for bookshelf
            for (rowIndex = 0; rowIndex < drbc.Count; rowIndex++)
            {
                // create ListViewItem
                ListViewItem newLVI;
                // The item text is left empty and the image index is the row number; the image key
                // below is set from column 1, the same value the tooltip labels as the title.
                newLVI = new ListViewItem("", rowIndex);

                newLVI.ImageKey = (string)(drbc[rowIndex][1]);
                // The id as a string; EditBook, DeleteBook and CopyBookToCollection convert it
                // back with Convert.ToInt64.
                newLVI.Tag = drbc[rowIndex]["id"].ToString();

                // add subitems to current lvi
                AddSubItemsToView(newLVI, drbc, rowIndex, "Author", "authors", true, true);
                // Together with the Author call above, this order fixes the subitem indexes the
                // class relies on: 1 Author, 2 Rating, 3 Adding Date, 4 Genre, 5 Publisher, 6
                // Language, 7 ISBN-10, 8 ISBN-13 and 9 Tag, matching the ten column headers, then
                // 10 Last Modified and 11 the hidden Image Index. Author, Genre and Tag hold id
                // lists resolved to names; Publisher holds a single id.
                AddSubItemsToView(newLVI, drbc, rowIndex, "Rating", "rating", false, false);

                AddSubItemsToView(newLVI, drbc, rowIndex, "Adding Date", "added", false, false);
                AddSubItemsToView(newLVI, drbc, rowIndex, "Genre", "genres", true, true);
                AddSubItemsToView(newLVI, drbc, rowIndex, "Publisher", "publishers", false, true);
                AddSubItemsToView(newLVI, drbc, rowIndex, "Language", "language", false, false);
                AddSubItemsToView(newLVI, drbc, rowIndex, "ISBN-10", "isbn10", false, false);
                AddSubItemsToView(newLVI, drbc, rowIndex, "ISBN-13", "isbn13", false, false);
                AddSubItemsToView(newLVI, drbc, rowIndex, "Tag", "tags", true, true);
                AddSubItemsToView(newLVI, drbc, rowIndex, "Last Modified", "modified", false, false);
                // A lookup failure stops the loop before this row's item is added, leaving a
                // partial page.
                if (this.generalTableError) 
                { 
                    break;
                }
                // add hidden subitem for image index
                ListViewItem.ListViewSubItem newLVSI = new ListViewItem.ListViewSubItem();
                // Hidden subitem that no column shows; its Tag carries the row number that indexes
                // thumbList.
                newLVSI.Name = "Image Index";
                newLVSI.Tag = rowIndex.ToString();
                newLVI.SubItems.Add(newLVSI);

                // add items to ListView
                listView1.Items.Add(newLVI);

                // init tooltiptext of item
                if (drbc[rowIndex]["authors"] is DBNull)
                {
                    // Writes an empty string back into the row so the column no longer holds
                    // DBNull.
                    drbc[rowIndex]["authors"] = "";
                }
                // The author text comes from subitem 1's Tag, which AddSubItemsToView has already
                // resolved to names.
                string author = (string)newLVI.SubItems[1].Tag;
                // The stored rating is halved for display: 7 shows as 3.5 and 10 as 5.
                string rating = System.Convert.ToString((int)drbc[rowIndex]["rating"] * 0.5);
                newLVI.ToolTipText = "Title: " + (string)drbc[rowIndex][1]+"\nAuthor: "+author+"\nRating: "+rating+"\nISBN: "+(string)drbc[rowIndex]["isbn10"];

                // load images in list1 imagelist
                Image img = null;
                // Column 12 holds the cover bytes when present, and they are decoded into an
                // Image.
                if (!(drbc[rowIndex][12] is DBNull))
                {
                    MemoryStream stream = new MemoryStream((byte[])(drbc[rowIndex][12]));
                    img = System.Drawing.Image.FromStream(stream);
                }
                // Books without a cover bytes column get the default cover, so thumbList keeps one
                // entry per row.
                if (img == null) { img = imageList1.Images["cover2.jpg"]; }
                this.thumbList.Add(img);
            }
            // Removes the table's rows once they have been turned into list items; every caller
            // fetches again through GetBookCollection before calling InitView.
            drbc.Clear();
        }

        /// <summary>
        /// Refreshes the current page. It clears the list, reloads collection values, refetches
        /// rows with the current sort code, rebuilds the items, and recomputes the total and the
        /// page count. The current page number is kept; next and last are enabled only while it is
        /// below the new page count, and previous and first keep their state. If either collection
        /// call fails, the list stays empty.
        /// </summary>
        public void UpdateView()
        {
            this.listView1.Items.Clear();
            if (this._currentCollection.UpdateSetValues())
            {
                int sortcol;
                // Signed sort code: ascending gives column + 2 and descending gives -2 - column,
                // so title (-1) becomes 1 or -1 and rating (1) becomes 3 or -3. The sign carries
                // the order, and the code is never zero.
                if (this.viewSortingOrder) {
                    sortcol = this.viewSortingColumn + 2;
                } else {
                    sortcol = -2 - this.viewSortingColumn;
                }
                if (this._currentCollection.GetBookCollection(sortcol, false))
                {
                    this.InitView();


                    // update bottom toolbar
                    this.toolStripLabel3.Text = this.CurrentCollection.TotBooks.ToString();
                    // Same page-count formula as FirstUpdate, applied to the refreshed total.
                    long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                    long nPages = ((Convert.ToInt64(this.toolStripLabel3.Text) - 1) / booksxPage);
                    nPages += 1;
                    this.toolStripLabel11.Text = nPages.ToString();
                    if (Convert.ToInt64(this.toolStripLabel9.Text) < Convert.ToInt64(this.toolStripLabel11.Text))
                        this.toolStripButton11.Enabled = true;
                    else
                        this.toolStripButton11.Enabled = false;
                    if (Convert.ToInt64(this.toolStripLabel9.Text) < Convert.ToInt64(this.toolStripLabel11.Text))
                        this.toolStripButton13.Enabled = true;
                    else
                        this.toolStripButton13.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Writes the collection total to the bottom bar only when UpdateSetValues succeeds;
        /// otherwise the label keeps its previous text.
        /// </summary>
        public void InitBottomBar()
        {
            if (this._currentCollection.UpdateSetValues())
            {
                this.toolStripLabel3.Text = this.CurrentCollection.TotBooks.ToString();
            }
        }

        /// <summary>
        /// Appends one named subitem for one field of the given row, putting the display text in
        /// Tag. With isList, Module1.SplitIds splits the field into ids; each is looked up by ID in
        /// the DataSet table of the same name, and the column-1 names found are joined with ", ",
        /// skipping ids without a row. With isField alone, the field is one id resolved the same
        /// way, giving "" when it is not found. Otherwise the raw value is used. Any exception
        /// shows a message and sets generalTableError, and no subitem is added.
        /// </summary>
        private void AddSubItemsToView(ListViewItem lvi, DataRowCollection rows, int index, String text, String field, bool isList, bool isField)
        {
            ListViewItem.ListViewSubItem newLVSI;
            newLVSI = new ListViewItem.ListViewSubItem();
            newLVSI.Name = text;

            try
            {
                List<String> list = null;
                List<String> items_list = null;
                if (isList)
                {
                    String tot = "";

                    list = new List<String>();
                    items_list = null;

                    // DBNull is replaced in the row itself with "", so later reads of this field
                    // see a string.
                    if (rows[index][field] is DBNull)
                        rows[index][field] = "";
                    Module1.SplitIds(ref list, (String)rows[index][field]);
                    if (list.Count > 0)
                    {
                        items_list = new List<String>();
                    }
                    for (int i = 0; i < list.Count; i++)
                    {
                        DataRow[] dr = (_currentCollection.CollectionDataSet.Tables[field]).Select(String.Format("ID = {0}", list[i]));
                        if (dr.Length > 0)
                        {
                            items_list.Add((String)dr[0][1]);
                        }
                    }
                    const string sep = ", ";
                    tot = Module1.JoinItems(ref items_list, sep, sep);
                    newLVSI.Tag = tot;
                }
                else
                {
                    if (rows[index][field] is DBNull)
                        rows[index][field] = "";
                    if (isField)
                    {
                        // An empty or single-space value is shown as it is instead of being looked
                        // up.
                        if (String.Compare((String)rows[index][field],"") != 0 && String.Compare((String)rows[index][field], " ") !=0)
                        {
                            DataRow[] dr2 = (_currentCollection.CollectionDataSet.Tables[field]).Select(String.Format("ID = {0}", (String)rows[index][field]));
                            if (dr2.Length > 0)
                            {

                                newLVSI.Tag = (String)dr2[0][1];
                            }
                            else
                            {
                                newLVSI.Tag = "";

                            }
                        }
                        else
                        {
                            newLVSI.Tag = rows[index][field].ToString();
                        }
                    }
                    else
                    {
                        newLVSI.Tag = rows[index][field].ToString();
                    }
                }
                lvi.SubItems.Add(newLVSI);
            }
            catch (Exception e)
            {
                // The message is skipped only when the exception message is empty; the flag is set
                // either way.
                if (e.Message != "")
                {
                    MessageBox.Show("Unable to retrieve informations from the General Tables database.\nGeneral_Tables.db files appears to be corrupted");
                }
                this.generalTableError = true;
            }
        }

        /// <summary>
        /// Builds a subitem with the given name and its text in Tag, the same shape
        /// AddSubItemsToView produces.
        /// </summary>
        private void AddSubItemsFromBook(ListViewItem lvi, String text, String value)
        {
            ListViewItem.ListViewSubItem newLVSI;

            // create new subitem
            newLVSI = new ListViewItem.ListViewSubItem();
            newLVSI.Name = text;
            newLVSI.Tag = value;
            lvi.SubItems.Add(newLVSI);
        }

        /// <summary>
        /// Adding a book refreshes the whole current page through UpdateView instead of inserting
        /// one item.
        /// </summary>
        public void AddBookToView()
        {
            this.UpdateView();
        }

        /// <summary>
        /// Opens the edit dialog modally for the first selected item, after loading the table name
        /// lists into the collection. It does nothing when nothing is selected, when loading fails,
        /// or when the dialog cannot initialize.
        /// </summary>
        private void EditBook()
        {
            if (this.listView1.SelectedIndices.Count > 0 && this.listView1.SelectedIndices[0] >= 0)
            {
                int lastIndex = this.listView1.Items.Count - 1;
                if (this.listView1.SelectedIndices[0] <= lastIndex)
                {
                    // get general tables values
                    if (this._currentCollection.GetGeneralValuesFullname())
                    {
                        // create dialog
                        EditBooks eb = new EditBooks();
                        // InitDialog receives this form; LoadBookValues then gets the id string
                        // from the item's Tag.
                        if (eb.InitDialog(this))
                        {
                            eb.Text = "Edit Book";

                            // load book
                            eb.LoadBookValues((String)(this.listView1.SelectedItems[0]).Tag);

                            // show form
                            eb.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Editing a book refreshes the current page through UpdateView.
        /// </summary>
        public void EditBookToView()
        {
            this.UpdateView();
        }

        /// <summary>
        /// Asks for confirmation, then deletes the selected books one by one behind a progress
        /// window and reloads the current page. Returns -1 when nothing is selected, and 0 when a
        /// database delete returns anything but 10; books deleted before that stay deleted. Returns
        /// 10 otherwise, including when the user declines.
        /// </summary>
        public int DeleteBook()
        {
            long id;
            if (this.listView1.SelectedIndices.Count == 0)
            {
                return -1;
            }
            else
            {
                // Only an OK result from the modal confirmation goes on to delete.
                GenericMessage gm = new GenericMessage();
                
                gm.Text = "Deleting Book";
                gm.label1.Text = "Do you really want to delete the selected book(s) from the current collection?";
                gm.ShowDialog();

                if (gm.DialogResult == DialogResult.OK)
                {
                    // The progress window is shown modelessly with this form as owner, so the loop
                    // below keeps running while it is visible.
                    WebSearchProgress ws = new WebSearchProgress();
                    ws.Owner = this;
                    ws.Text = "Deleting selected book(s)... Please wait";
                    ws.Show();
                    ws.getProgressBar().Maximum = 25;
                    ws.getProgressBar().Step = 1;

                    // totStep is a tenth of the selection and step starts at nine tenths; the bar
                    // advances once each time the countdown reaches step. With 30 selected,
                    // totStep is 3 and the bar steps at 27, 24 and so on down to 3, nine times.
                    // With fewer than 10 selected, totStep is 0 and the bar never steps.
                    int count = 10, step, totStep = this.listView1.SelectedItems.Count / 10;
                    int tot = this.listView1.SelectedItems.Count;
                    if (tot > 0)
                    {
                        step = totStep * 9;
                        do
                        {
                            if (tot <= step) { ws.getProgressBar().PerformStep(); step -= totStep; }
                            // Works from the last selected item backwards, so removing an item
                            // never shifts the indexes of the selected items still to be
                            // processed.
                            id = Convert.ToInt64((string)this.listView1.SelectedItems[tot - 1].Tag);
                            // lastOne flags the final delete of the batch to
                            // DeleteBookFromDatabase.
                            bool lastOne = (tot == 1);
                            int sortcol;
                            if (viewSortingOrder)
                            {
                                sortcol = viewSortingColumn + 2;
                            }
                            else
                            {
                                sortcol = -2 - viewSortingColumn;
                            }
                            // A result of 10 means the delete succeeded; anything else stops the
                            // loop.
                            count = CurrentCollection.DeleteBookFromDatabase(id, sortcol, lastOne);
                            if (count != 10)
                                break;
                            else
                            {
                                this.listView1.Items.RemoveAt(this.listView1.SelectedIndices[tot - 1]);
                                // Keeps the bottom-bar total in step during the loop; after the
                                // loop it is replaced by the collection's own total.
                                int tb = Convert.ToInt32(this.toolStripLabel3.Text) - 1;
                                this.toolStripLabel3.Text = tb.ToString();
                                tot--;
                            }
                        } while (tot > 0);
                    }
                    ws.Close();
                    // Only a complete run reloads the page; a run that stopped early returns 0
                    // without reloading.
                    if ((count == 10) && (tot <= 0))
                    {
                        this._currentCollection.UpdateSetValues();
                        this.toolStripLabel3.Text = this.CurrentCollection.TotBooks.ToString();
                        long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                        long nPages = ((Convert.ToInt64(this.toolStripLabel3.Text) - 1) / booksxPage);
                        nPages += 1;
                        this.toolStripLabel11.Text = nPages.ToString();
                        // Deleting can leave fewer pages than the current page number, so the page
                        // is moved back to the last one. With 26 books at 25 per page on page 2,
                        // deleting one leaves 25 books and 1 page, and the view moves to page 1.
                        if (Convert.ToInt64(this.toolStripLabel9.Text) > Convert.ToInt64(this.toolStripLabel11.Text))
                        {
                            this.toolStripLabel9.Text = this.toolStripLabel11.Text;
                        }
                        if (Convert.ToInt64(this.toolStripLabel9.Text) > 1)
                            this.toolStripButton10.Enabled = true;
                        else
                            this.toolStripButton10.Enabled = false;
                        if (Convert.ToInt64(this.toolStripLabel9.Text) < Convert.ToInt64(this.toolStripLabel11.Text))
                            this.toolStripButton11.Enabled = true;
                        else
                            this.toolStripButton11.Enabled = false;
                        long nP = (Convert.ToInt64(this.toolStripLabel9.Text) - 1);
                        // Offset of the page kept or moved back to; for example, page 3 at 25 per
                        // page starts at 50.
                        _currentCollection.BooksOffset = _currentCollection.BooksxPage * nP;
                        int sortcol;
                        if (this.viewSortingOrder)
                        {
                            sortcol = this.viewSortingColumn + 2;
                        }
                        else
                        {
                            sortcol = -2 - this.viewSortingColumn;
                        }
                        this.CurrentCollection.GetBookCollection(sortcol, false);
                        this.listView1.Items.Clear();
                        this.InitView();
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            return 10;
        }

        /// <summary>
        /// Returns true when the key list for the service ("goo" selects Google, anything else
        /// Bing) already has keys; an empty list triggers RetrieveKeys, and its result is returned.
        /// </summary>
        public bool CheckKeyValid(String service)
        {
            List<String> kl;
            if (String.Compare(service, "goo") == 0)
            {
                kl = this._googleKeys;
            }
            else
            {
                kl = this._bingKeys;
            }
            if (kl.Count == 0)
            {
                return this.RetrieveKeys(service);
            }
            return true;
        }

        /// <summary>
        /// Checks the service reply and splits it into param. The text from the first "4910"
        /// through the last "4911" is cut out and split on "***"; a valid reply has exactly 13
        /// pieces, starting and ending with those two markers. Pieces 1 to 10 must each have the
        /// length set for the service: 59 for Google, 63 or 64 otherwise. Piece 11 must equal a
        /// string built from one character of each: character 0 of piece 1, character 1 of piece 2,
        /// and so on up to character 9 of piece 10. The pieces stay in param whether or not the
        /// check passes.
        /// </summary>
        private bool ParseWebServiceResponse(ref List<String> param, String response, bool isGoogle)
        {
            String mess = "";

            int mess_bound = response.IndexOf("4910");
            int start = response.LastIndexOf("4911");

            bool ret;
            const String sep = "***";

            if ((mess_bound != -1) && (start != -1))
            {
                // The length adds 4 so that the four-character closing marker is included in the
                // cut.
                mess = response.Substring(mess_bound, start - mess_bound + 4);
                // obtain parameters
                int i = 0;
                int k;
                String analyzed;
                do
                {
                    // Each pass takes the text up to the next separator, or the rest when none is
                    // left, then skips the three separator characters, so "A***B***C" gives A, B
                    // and C.
                    k = mess.IndexOf(sep, i);
                    if (k >= 0)
                    {
                        analyzed = mess.Substring(i, k - i);
                    }
                    else
                    {
                        analyzed = mess.Substring(i, mess.Length - i);
                    }
                    param.Add(analyzed);
                    i = k + 3;
                } while (i < mess.Length && k != -1);

                // Any piece count other than 13 fails the check.
                if (param.Count == 13)
                {
                    if ((String.Compare(param[0], "4910") == 0) && (String.Compare(param[12], "4911") == 0))
                    {
                        String res = "";
                        int kk = 0;
                        // not_valid starts true, and any piece of the wrong length clears it; the
                        // check below needs it still true.
                        bool not_valid = true;
                        for (i = 1; (i < 11); i++)
                        {
                            // kk grows by one per piece, so piece i contributes its character at
                            // index i - 1.
                            res += (char)(param[i][kk++]);
                            if(isGoogle)
                            {
                                if (param[i].Length != 59)
                                {
                                    not_valid = false;
                                }
                            }
                            else
                            {
                                if (param[i].Length != 63 && param[i].Length != 64)
                                {
                                    not_valid = false;
                                }
                            }
                            
                        }
                        if (not_valid && (String.Compare(res, param[11]) == 0)) 
                        {
                            ret = true;
                        }
                        else
                        {
                            ret = false;
                        }

                        return ret;

                    }
                    else
                    {
                        return false;
                    }
                }

                return false;
            }
            return false;
        }

        /// <summary>
        /// Rewrites each key piece, at indexes 1 up to Count - 3 (1 to 10 for a 13-piece reply), by
        /// dropping the five characters at offsets 12, 22, 32 and 42. It keeps 0 to 11, 17 to 21,
        /// 27 to 31, 37 to 41 and 47 onward, so a 59-character piece becomes 39 characters and a
        /// 64-character one becomes 44.
        /// </summary>
        private void ExtractKeyData(ref List<String> param)
        {
            for (int i = 1; i < param.Count - 2; i++)
            {
                String res = param[i].Substring(0, 12) +
                             param[i].Substring(17, 5) +
                             param[i].Substring(27, 5) +
                             param[i].Substring(37, 5) +
                             param[i].Substring(47, param[i].Length - 47);
                param[i] = res;
            }
        }

        /// <summary>
        /// Fetches keys for a service and appends the ten extracted key pieces to the matching
        /// list. Returns false on any exception. A message box is shown only for a
        /// ProtocolViolationException, or for a reply that fails ParseWebServiceResponse, which is
        /// signalled by an exception whose message the catch block recognizes.
        /// </summary>
        public bool RetrieveKeys(String service)
        {
            // call webservice
            List<String> kl;
            HttpWebResponse response = null;
            bool ret = true;
            if (String.Compare(service, "goo") == 0)
            {
                kl = this._googleKeys;
            }
            else
            {
                kl = this._bingKeys;
            }
            // GET request with the service name passed as a query parameter.
            HttpWebRequest httpRequest =
                (HttpWebRequest)WebRequest.Create(
                    "http://keyservice.example/KeysGenerator.asmx/GetKeys?service="+service);
            httpRequest.Method = "GET";


            try
            {
                response = (HttpWebResponse)httpRequest.GetResponse();
                
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Stream receiveStream = response.GetResponseStream();

                    // Reads at most 1000 bytes, looping because Stream.Read may return fewer bytes
                    // than asked for; the whole buffer is then decoded as UTF-8.
                    byte[] rb = new byte[1000];

                    int read = 0, n;
                    while (read < 1000 && (n = receiveStream.Read(rb, read, 1000 - read)) > 0) { read += n; }

                    string str = Encoding.UTF8.GetString(rb);
                    List<String> keys = new List<string>();

                    bool isValid = ParseWebServiceResponse(ref keys, str, (String.Compare(service, "goo") == 0));

                    // Extraction runs before the validity check; on an invalid reply the exception
                    // thrown next keeps the key list unchanged.
                    ExtractKeyData(ref keys);

                    if (!isValid)
                    {
                        throw new Exception("dummy");
                    }
                    
                    // keys[1] through keys[10] are the ten pieces between the opening marker and
                    // the check string.
                    for (int i = 0; i < 10; i++)
                    {
                        kl.Add(keys[i + 1]);
                    }
                }
            }
            catch (Exception e)
            {
                if ((e is ProtocolViolationException) || (String.Compare(e.Message, "dummy") == 0))
                {
                    MessageBox.Show("Unable to retrieve parameters from TalsaTro server.\nIf you keep on experiencing this problem please report it to our support email");
                }
                ret = false;
            }
            finally
            {
                // The response is closed only when one was received with status OK.
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    response.Close();
                }
            }
            return ret;
        }

        /* fullPath: Path of the destination collection file */
        public int CopyBookToCollection(String fullPath)
        {
            // Opens the destination file and copies the selected books into it, last selected
            // first, with the same progress scheme as DeleteBook. Returns 0 when the destination
            // cannot be opened, initialized or loaded, or when UpdateSetValues fails during the
            // loop. Returns -1 when a source book cannot be read, -2 when the destination add
            // returns "-1", and 10 once all are copied. On an early return, books already copied
            // stay in the destination.
            Collection cc = Collection.CheckDatabaseAccess(fullPath);
            if (cc == null)
            {
                return 0;
            }
            // The destination is named after the file name without its extension and given the
            // path, the same way CreateNewColletion and OpenColletion set up the current
            // collection.
            cc.Name = System.IO.Path.GetFileNameWithoutExtension(fullPath);
            cc.Path = fullPath;

            // init mandatory
            if (!cc.InitMandatory())
                return 0;
            
            int res;

            int step;
            int totStep = this.listView1.SelectedItems.Count / 10;
            // get general tables values
            if (cc.GetGeneralValuesFullname())
            {
                WebSearchProgress ws = new WebSearchProgress();
                ws.Owner = this;
                ws.Text = "Copying selected book(s)... Please wait";
                ws.Show();
                ws.getProgressBar().Maximum = 25;
                ws.getProgressBar().Step = 1;
                // load book
                int tot = this.listView1.SelectedItems.Count;

                if (tot > 0)
                {
                    step = totStep * 9;
                    do
                    {
                        if (tot <= step) { ws.getProgressBar().PerformStep(); step -= totStep; }
                        // Destination values are refreshed before each book is added.
                        if (cc.UpdateSetValues())
                        {
                            long id = Convert.ToInt64((string)this.listView1.SelectedItems[tot - 1].Tag);
                            // The book is read from the current collection by the id in the item's
                            // Tag and handed to the destination as NewBook.
                            cc.NewBook = CurrentCollection.GetBookFromDatabase(id);

                            if (cc.NewBook != null)
                            {
                                // save it to destination collection

                                int sortcol;
                                if (this.viewSortingOrder)
                                {
                                    sortcol = this.viewSortingColumn + 2;
                                }
                                else
                                {
                                    sortcol = -2 - this.viewSortingColumn;
                                }
                                // The destination add receives the current view's sort code.
                                if (String.Compare(cc.AddNewBookToDatabase(sortcol), "-1") == 0)
                                {
                                    ws.Dispose();
                                    return -2;
                                }
                                tot = tot - 1;
                            }
                            else
                            {
                                ws.Dispose();
                                return -1;
                            }
                        }
                        else
                        {
                            ws.Dispose();
                            return 0;
                        }
                    } while (tot > 0);

                }
                ws.Dispose();
                MessageBox.Show("Selected books successfully copied to the destination collection");
                res = 10;
            }
            else
            {
                res = 0;
            }
            return res;
        }

        /// <summary>
        /// Makes newColl the current collection, named after the file, starting at offset 0 with
        /// the page size chosen in the combo box, and initializes it with the current sort code. On
        /// success it clears the list, refreshes the total and shows the first page through
        /// ShowFirstPage.
        /// </summary>
        public void CreateNewColletion(Collection newColl, String fileName)
        {
            this._currentCollection = newColl;
            this._currentCollection.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            this._currentCollection.Path = fileName;

            this._currentCollection.BooksOffset = 0;
            this._currentCollection.BooksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            if (this._currentCollection.InitCollection(sortcol))
            {
                this.listView1.Items.Clear();
                this.InitBottomBar();
                this.ShowFirstPage();
            }
        }

        /// <summary>
        /// Same setup as CreateNewColletion for an existing file, but it builds the view and page
        /// navigation here. It sets page 1 and the page count from the new total, turns previous
        /// and first off, and turns next and last on only when there is more than one page.
        /// </summary>
        public void OpenColletion(Collection openColl, String fileName)
        {
            this._currentCollection = openColl;
            this._currentCollection.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            this._currentCollection.Path = fileName;

            this._currentCollection.BooksOffset = 0;
            this._currentCollection.BooksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            if (this._currentCollection.InitCollection(sortcol))
            {
                this.listView1.Items.Clear();
                this.InitBottomBar();
                this.InitView();
                // init page navigation with firs value of books x page
                this.toolStripLabel9.Text = "1";
                long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                long nPages = ((Convert.ToInt64(this.toolStripLabel3.Text) - 1) / booksxPage);
                nPages += 1;
                this.toolStripLabel11.Text = nPages.ToString();
                this.toolStripButton10.Enabled = false;
                this.toolStripButton12.Enabled = false;
                if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                    this.toolStripButton11.Enabled = true;
                else
                    this.toolStripButton11.Enabled = false;
                if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                    this.toolStripButton13.Enabled = true;
                else
                    this.toolStripButton13.Enabled = false;
            }
        }

        /// <summary>
        /// Moves back one page: it decrements the page label, subtracts one page size from
        /// BooksOffset, then refetches and rebuilds. It checks no bounds itself; the button and
        /// Ctrl+Left reach it only while toolStripButton10 is enabled. Next and last become
        /// enabled, because a later page now exists.
        /// </summary>
        private void PreviousPage()
        {
            long value = Convert.ToInt64(this.toolStripLabel9.Text) - 1;
            this.toolStripLabel9.Text = value.ToString();
            long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            this._currentCollection.BooksOffset -= booksxPage;
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            this._currentCollection.GetBookCollection(sortcol, false);
            this.listView1.Items.Clear();
            this.InitView();
            if (value > 1)
                this.toolStripButton10.Enabled = true;
            else
                this.toolStripButton10.Enabled = false;
            if (value > 1)
                this.toolStripButton12.Enabled = true;
            else
                this.toolStripButton12.Enabled = false;
            this.toolStripButton11.Enabled = true;
            this.toolStripButton13.Enabled = true;
        }

        /// <summary>
        /// Moves forward one page, adding one page size to BooksOffset, and enables previous and
        /// first. Next and last stay enabled only while the page count is above the new page: on
        /// page 2 of 3 they stay on, and on page 3 of 3 they turn off.
        /// </summary>
        private void NextPage()
        {
            long value = Convert.ToInt64(this.toolStripLabel9.Text) + 1;
            this.toolStripLabel9.Text = value.ToString();
            long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            this._currentCollection.BooksOffset += booksxPage;
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            this._currentCollection.GetBookCollection(sortcol, false);
            this.listView1.Items.Clear();
            this.InitView();
            this.toolStripButton10.Enabled = true;
            this.toolStripButton12.Enabled = true;
            if (Convert.ToInt64(this.toolStripLabel11.Text) > value)
                this.toolStripButton11.Enabled = true;
            else
                this.toolStripButton11.Enabled = false;
            if (Convert.ToInt64(this.toolStripLabel11.Text) > value)
                this.toolStripButton13.Enabled = true;
            else
                this.toolStripButton13.Enabled = false;
        }

        /// <summary>
        /// Jumps to page 1 at offset 0; previous and first turn off, and next and last are enabled
        /// without checking the page count.
        /// </summary>
        private void FirstPage()
        {
            long value = 1;
            this.toolStripLabel9.Text = value.ToString();
            this._currentCollection.BooksOffset = 0;
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            this._currentCollection.GetBookCollection(sortcol, false);
            this.listView1.Items.Clear();
            this.InitView();
            this.toolStripButton10.Enabled = false;
            this.toolStripButton11.Enabled = true;
            this.toolStripButton12.Enabled = false;
            this.toolStripButton13.Enabled = true;
        }

        /// <summary>
        /// Jumps to the page shown in toolStripLabel11, with offset pageSize times (pages - 1), so
        /// 3 pages at 25 per page start at 50.
        /// </summary>
        private void LastPage()
        {
            long value = Convert.ToInt64(this.toolStripLabel11.Text);
            this.toolStripLabel9.Text = value.ToString();
            long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
            this._currentCollection.BooksOffset = booksxPage * (value - 1);
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            this._currentCollection.GetBookCollection(sortcol, false);
            this.listView1.Items.Clear();
            this.InitView();
            this.toolStripButton10.Enabled = true;
            this.toolStripButton11.Enabled = false;
            this.toolStripButton12.Enabled = true;
            this.toolStripButton13.Enabled = false;
        }

        /// <summary>
        /// Stores colIndex as the sort column, fetches with the matching signed code, rebuilds
        /// through UpdateView and checks the menu items for orderIndex. colIndex is the sort column
        /// code (-1 for title up to 9 for last modified), while orderIndex is the menu position
        /// used by SetSortMenuItemsState; they differ, for example genre is column 3 but menu 2.
        /// </summary>
        public void SortViewColumns(int colIndex, int orderIndex)
        {
            this.viewSortingColumn = colIndex;
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = colIndex + 2;
            }
            else
            {
                sortcol = -2 - colIndex;
            }

            this._currentCollection.GetBookCollection(sortcol, false);
            this.UpdateView();
            this.SetSortMenuItemsState(orderIndex);
        }

        /// <summary>
        /// Stores the order, refetches and rebuilds, then syncs the Ascending and Descending checks
        /// in the toolbar dropdown and in the View menu; the context menu's order items are left as
        /// they are.
        /// </summary>
        public void SortAscDesc(bool isAsc)
        {
            this.viewSortingOrder = isAsc;
            int sortcol;
            if (isAsc)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            
            this._currentCollection.GetBookCollection(sortcol, false);
            this.UpdateView();

            this.ascendingToolStripMenuItem.Checked = isAsc;
            this.descendingToolStripMenuItem.Checked = !isAsc;
            this.ascendingToolStripMenuItem1.Checked = isAsc;
            this.descendingToolStripMenuItem1.Checked = !isAsc;
        }

        /// <summary>
        /// Unchecks every sort item in the toolbar dropdown and the View menu, then checks the pair
        /// for index: 0 title, 1 author, 2 genre, 3 publisher, 4 tag, 5 rating, 6 language, 7
        /// adding date, 8 ISBN-10, 9 ISBN-13, 10 last modified. Any other index leaves all
        /// unchecked. The sort handlers test the toolbar item's Checked state, which is why
        /// choosing the active field again does nothing.
        /// </summary>
        private void SetSortMenuItemsState(int index)
        {
            this.titleToolStripMenuItem1.Checked = false;
            this.authorToolStripMenuItem1.Checked = false;
            this.genreToolStripMenuItem1.Checked = false;
            this.publisherToolStripMenuItem1.Checked = false;
            this.tagToolStripMenuItem1.Checked = false;
            this.ratingToolStripMenuItem1.Checked = false;
            this.languageToolStripMenuItem1.Checked = false;
            this.addingDateToolStripMenuItem.Checked = false;
            this.lastModifiedToolStripMenuItem.Checked = false;
            this.iSBN10ToolStripMenuItem.Checked = false;
            this.iSBN13ToolStripMenuItem.Checked = false;
            this.titleToolStripMenuItem2.Checked = false;
            this.authorToolStripMenuItem2.Checked = false;
            this.genreToolStripMenuItem2.Checked = false;
            this.publisherToolStripMenuItem2.Checked = false;
            this.tagToolStripMenuItem2.Checked = false;
            this.ratingToolStripMenuItem2.Checked = false;
            this.languageToolStripMenuItem2.Checked = false;
            this.addingDateToolStripMenuItem1.Checked = false;
            this.lastModifiedToolStripMenuItem1.Checked = false;
            this.iSBN10ToolStripMenuItem1.Checked = false;
            this.iSBN13ToolStripMenuItem1.Checked = false;

            switch (index) { 
                case 0:
                    this.titleToolStripMenuItem1.Checked = true;
                    this.titleToolStripMenuItem2.Checked = true;
                break;
                case 1:
                    this.authorToolStripMenuItem1.Checked = true;
                    this.authorToolStripMenuItem2.Checked = true;
                break;
                case 2:
                    this.genreToolStripMenuItem1.Checked = true;
                    this.genreToolStripMenuItem2.Checked = true;
                break;
                case 3:
                    this.publisherToolStripMenuItem1.Checked = true;
                    this.publisherToolStripMenuItem2.Checked = true;
                break;
                case 4:
                    this.tagToolStripMenuItem1.Checked = true;
                    this.tagToolStripMenuItem2.Checked = true;
                break;
                case 5:
                    this.ratingToolStripMenuItem1.Checked = true;
                    this.ratingToolStripMenuItem2.Checked = true;
                break;
                case 6:
                    this.languageToolStripMenuItem1.Checked = true;
                    this.languageToolStripMenuItem2.Checked = true;
                break;
                case 7:
                    this.addingDateToolStripMenuItem.Checked = true;
                    this.addingDateToolStripMenuItem1.Checked = true;
                break;
                case 8:
                    this.iSBN10ToolStripMenuItem.Checked = true;
                    this.iSBN10ToolStripMenuItem1.Checked = true;
                break;
                case 9:
                    this.iSBN13ToolStripMenuItem.Checked = true;
                    this.iSBN13ToolStripMenuItem1.Checked = true;
                break;
                case 10:
                    this.lastModifiedToolStripMenuItem.Checked = true;
                    this.lastModifiedToolStripMenuItem1.Checked = true;
                break;
            }
        }

        /// <summary>
        /// Opens the SetValues dialog for one table entry. Module1.LookupFields maps the box's
        /// placeholder text to a list whose items 1, 2 and 3 give the field name, the table name
        /// and the numeric field type. The dialog is shown only if InitDialog accepts the name.
        /// </summary>
        private void ShowSetValues(String name, String fieldType, Int64 ID)
        {
            SetValues sv = new SetValues();
            List<String> param = Module1.LookupFields(fieldType);
            sv.FieldName = param[1];
            sv.TableName = param[2];
            sv.FieldType = Convert.ToInt32(param[3]);
            sv.FieldID = ID;
            sv.MainFrame = this;
            if (sv.InitDialog(name))
            {
                sv.ShowDialog();
            }
        }

        /// <summary>
        /// Chooses how each column is drawn by column index. Title (0) uses an 8-point font with
        /// the extra flag set, author (1) uses 7-point italic, rating (2) is drawn as an image,
        /// language (6) goes through DrawSubItemLanguage, and the remaining columns use a 7-point
        /// font. Each font is created for the call and disposed after drawing.
        /// </summary>
        private void DrawDetailsSubItems(DrawListViewSubItemEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    Font f0 = new Font(e.Item.Font.FontFamily, 8);
                    DrawSubItemString(e, f0, true);
                    f0.Dispose();
                break;
                case 1:
                    Font f1 = new Font(e.Item.Font.FontFamily, 7, FontStyle.Italic);
                    DrawSubItemString(e, f1, false);
                    f1.Dispose();
                break;
                case 2:
                    DrawSubItemRating(e);
                break;
                case 3:
                case 4:
                case 5:
                case 7:
                case 8:
                case 9:
                    Font f2 = new Font(e.Item.Font.FontFamily, 7);
                    DrawSubItemString(e, f2, false);
                    f2.Dispose();
                break;
                case 6:
                    Font f3 = new Font(e.Item.Font.FontFamily, 7);
                    DrawSubItemLanguage(e, f3);
                    f3.Dispose();
                break;
            }
        }

        /// <summary>
        /// Draws the rating image for the stored value, inset by 2 pixels on each side. A value
        /// from 0 to 10 picks one of imageList2's eleven images, and any other value draws nothing.
        /// The value is the raw stored rating, not the halved figure the tooltip shows.
        /// </summary>
        private void DrawSubItemRating(DrawListViewSubItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = e.Bounds;
            rect.Inflate(-2, -2);
            Image img;

            int res = Convert.ToInt32((String)e.SubItem.Tag);
            if((res >= 0) && (res <= 10))
            {
                img = this.imageList2.Images[res];
                g.DrawImage(img, rect);
            }
        }

        /// <summary>
        /// Converter for Array.ConvertAll in textBox1_TextChanged: each suggestion item shows the
        /// row's column-1 text.
        /// </summary>
        private static ToolStripMenuItem DataRowToMenuItem(DataRow dr)
        {
            return new SizedToolStripItem((string)dr[1]);
        }

        /// <summary>
        /// Exposes the book list view.
        /// </summary>
        public DBListView getBookshelf()
        {
            return this.listView1;
        }

        

        #region Event Handler Section
        /// <summary>
        /// Shows the new-collection save dialog, starting in the user's documents folder; the work
        /// happens in saveFileDialog1_FileOk.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            this.saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.saveFileDialog1.Title = "New Collection";
            this.saveFileDialog1.DefaultExt = "db";
            this.saveFileDialog1.ShowDialog();
        }

        /// <summary>
        /// Shows the open dialog; the chosen file is handled in openFileDialog2_FileOk.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            this.openFileDialog2.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.openFileDialog2.Title = "Open Collection";
            this.openFileDialog2.DefaultExt = "db";
            this.openFileDialog2.ShowDialog();
        }


        /// <summary>
        /// Shows the export dialog, which offers XML or text; saveFileDialog2_FileOk passes the
        /// chosen name to ExportCollection.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            this.saveFileDialog2.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.saveFileDialog2.DefaultExt = "xml";
            this.saveFileDialog2.ShowDialog();
        }

        /// <summary>
        /// New book: loads the table name lists, then shows the edit dialog titled "New Book"
        /// without loading any book into it.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // get general tables values
            if (this._currentCollection.GetGeneralValuesFullname())
            {
                // create dialog
                EditBooks eb = new EditBooks();
                if (eb.InitDialog(this))
                {
                    eb.Text = "New Book";
                    eb.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Editing needs a selection; otherwise only a message is shown.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("No books selected");
            }
            else
            {
                EditBook();
            }
        }

        /// <summary>
        /// Copying needs a selection; the chosen destination file is handled in
        /// openFileDialog1_FileOk, whose title is reset here.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("No books selected");
            }
            else
            {
                this.openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                this.openFileDialog1.Title = "Copy Books To";
                this.openFileDialog1.DefaultExt = "db";
                this.openFileDialog1.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the add-from-web dialog modally, with this form as its MainFrame.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // create aw form
            AddBookWeb abw = new AddBookWeb();
            abw.MainFrame = this;
            abw.ShowDialog();
        }

        /// <summary>
        /// Deleting needs a selection; DeleteBook's status code is not used here.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            if (this.listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("No books selected");
            }
            else
            {
                DeleteBook();
            }

        }

        /// <summary>
        /// Shows the import dialog for text files; the chosen file is handled in
        /// openFileDialog3_FileOk.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            this.openFileDialog3.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.openFileDialog3.DefaultExt = "txt";
            this.openFileDialog3.ShowDialog();
        }

        /// <summary>
        /// Page buttons: 10 is previous, 11 next, 12 first and 13 last; their Enabled state is the
        /// only bound check for the page methods.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            PreviousPage();
        }

        private void toolStripButton11_Click(object sender, EventArgs e)
        {
            NextPage();
        }

        private void toolStripButton12_Click(object sender, EventArgs e)
        {
            FirstPage();
        }

        private void toolStripButton13_Click(object sender, EventArgs e)
        {
            LastPage();
        }

        /// <summary>
        /// Shared by the large-icon items in the toolbar, the View menu and the context menu.
        /// Leaving Details restores item tooltips and the collection's SmallImageList. It unchecks
        /// the other modes' items in the toolbar and View menu; the clicked item's own check comes
        /// from CheckOnClick where the designer sets it.
        /// </summary>
        private void iconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView1.View != View.LargeIcon)
            {
                this.listView1.ShowItemToolTips = true;
                this.listView1.SmallImageList = this._currentCollection.SmallImageList;
                this.listView1.View = View.LargeIcon;
                this.smallIconsToolStripMenuItem.Checked = false;
                this.detailsToolStripMenuItem.Checked = false;
                this.smallIconsToolStripMenuItem1.Checked = false;
                this.detailsToolStripMenuItem1.Checked = false;
            }
        }

        /// <summary>
        /// Small-icon mode also restores tooltips and SmallImageList, and unchecks the large-icon
        /// and details items in the toolbar and View menu.
        /// </summary>
        private void smallIconsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView1.View != View.SmallIcon)
            {
                this.listView1.ShowItemToolTips = true;
                this.listView1.SmallImageList = this._currentCollection.SmallImageList;
                this.listView1.View = View.SmallIcon;
                this.iconsToolStripMenuItem.Checked = false;
                this.detailsToolStripMenuItem.Checked = false;
                this.largeIconsToolStripMenuItem.Checked = false;
                this.detailsToolStripMenuItem1.Checked = false;
            }
        }

        /// <summary>
        /// Details view turns off item tooltips and clears SmallImageList; both icon modes put them
        /// back.
        /// </summary>
        private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView1.View != View.Details)
            {
                this.listView1.ShowItemToolTips = false;
                this.listView1.SmallImageList = null;
                this.listView1.View = View.Details;
                this.iconsToolStripMenuItem.Checked = false;
                this.smallIconsToolStripMenuItem.Checked = false;
                this.largeIconsToolStripMenuItem.Checked = false;
                this.smallIconsToolStripMenuItem1.Checked = false;
            }
        }

        /// <summary>
        /// Each search handler sets up a SearchByString dialog with its labels and a SearchType (0
        /// title, 1 author, 2 publisher, 3 genre, 4 language, 5 rating, 6 tag, 7 format) before
        /// AssignPropName and ShowDialog.
        /// </summary>
        private void titleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Title";
            ss.Label1Text = "Title starts with:";
            ss.Label2Text = "Title ends with:";
            ss.Label3Text = "Title contains:";
            ss.SearchType = 0;
            ss.AssignPropName();
            ss.ShowDialog();
        }

        private void authorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Author";
            ss.Label1Text = "Author last name starts with:";
            ss.Label2Text = "Author full name ends with:";
            ss.Label3Text = "Author full name contains:";
            ss.SearchType = 1;
            ss.AssignPropName();
            ss.ShowDialog();
        }

        private void publisherToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Publisher";
            ss.Label1Text = "Publisher name starts with:";
            ss.Label2Text = "Publisher name ends with:";
            ss.Label3Text = "Publisher name contains:";
            ss.SearchType = 2;
            ss.AssignPropName();
            ss.ShowDialog();
        }

        /// <summary>
        /// The genre and tag searches open only if IsGenreDialog or IsTagDialog, given the table
        /// name, returns true.
        /// </summary>
        private void genreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Genre";
            ss.Label1Text = "Genre 1 is:";
            ss.Label2Text = "Genre 2 is:";
            ss.Label3Text = "Genre 3 is:";
            ss.SearchType = 3;
            if (ss.IsGenreDialog("tot_genres"))
            {
                ss.AssignPropName();
                ss.ShowDialog();
            }
        }

        private void languageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Language";
            ss.Label1Text = "Language is:";
            ss.SearchType = 4;
            ss.IsLanguageDialog();        
            ss.AssignPropName();
            ss.ShowDialog();
        }

        /// <summary>
        /// The rating search uses radio-button labels instead of the three text labels, set after
        /// IsRatingDialog.
        /// </summary>
        private void ratingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Rating";
            
            ss.IsRatingDialog();
            ss.Radio1Text = "Rating is less than:";
            ss.Radio2Text = "Rating is greater than:";
            ss.Radio3Text = "Rating is between";
            ss.SearchType = 5;
            ss.AssignPropName();
            
            ss.ShowDialog();
        }

        private void tagToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Tag";
            ss.Label1Text = "Tag 1 is:";
            ss.Label2Text = "Tag 2 is:";
            ss.Label3Text = "Tag 3 is:";
            ss.SearchType = 6;
            if (ss.IsTagDialog("tot_tags"))
            {
                ss.AssignPropName();
                ss.ShowDialog();
            }
        }

        private void formatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SearchByString ss = new SearchByString();
            ss.MainFrame = this;
            ss.Text = "Search By Format";
            ss.IsFormatDialog();
            ss.Label1Text = "Format is:";
            ss.Label2Text = "";
            ss.Label3Text = "";
            ss.SearchType = 7;
            ss.AssignPropName();
            ss.ShowDialog();
        }

        /// <summary>
        /// Resets the collection's FreeSearchList to a new empty list, and opens the dialog only if
        /// its InitDialog succeeds.
        /// </summary>
        private void freeSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._currentCollection.FreeSearchList = new List<Collection.FreeSearch>();
            SearchFree sf = new SearchFree();
            sf.MainFrame = this;
            if (sf.InitDialog())
            {
                sf.ShowDialog();
            }
        }


        /// <summary>
        /// Sort-field handlers, shared by the toolbar, View and context menus. Each tests its
        /// toolbar item, so choosing the active field does nothing; otherwise it calls
        /// SortViewColumns with the field's column code and menu index.
        /// </summary>
        private void titleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.titleToolStripMenuItem1.Checked)
                this.SortViewColumns(-1, 0);
        }

        private void authorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.authorToolStripMenuItem1.Checked)
                this.SortViewColumns(0, 1);
        }

        private void genreToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.genreToolStripMenuItem1.Checked)
                this.SortViewColumns(3, 2);
        }

        private void publisherToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.publisherToolStripMenuItem1.Checked)
                this.SortViewColumns(4, 3);
        }

        private void tagToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.tagToolStripMenuItem1.Checked)
                this.SortViewColumns(8, 4);
        }

        private void ratingToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.ratingToolStripMenuItem1.Checked)
                this.SortViewColumns(1, 5);
        }

        private void languageToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (!this.languageToolStripMenuItem1.Checked)
                this.SortViewColumns(5, 6);
        }

        private void addingDateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.addingDateToolStripMenuItem.Checked)
                this.SortViewColumns(2, 7);
        }

        private void lastModifiedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.lastModifiedToolStripMenuItem.Checked)
                this.SortViewColumns(9, 10);
        }

        private void iSBN10ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.iSBN10ToolStripMenuItem.Checked)
                this.SortViewColumns(6, 8);
        }

        private void iSBN13ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.iSBN13ToolStripMenuItem.Checked)
                this.SortViewColumns(7, 9);
        }

        /// <summary>
        /// The order handlers act only when the order actually changes.
        /// </summary>
        private void ascendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.viewSortingOrder)
                SortAscDesc(true);
        }

        private void descendingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.viewSortingOrder)
                SortAscDesc(false);
        }

        /// <summary>
        /// General-table dialogs: each passes the table name, "fullname" and a type number (0
        /// authors, 1 genres, 2 publishers, 4 tags) to GeneralTable.InitDialog.
        /// </summary>
        private void authorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeneralTable gt = new GeneralTable();
            gt.InitDialog(this, "tot_authors", "fullname", 0, "Author");
            gt.ShowDialog();
        }

        private void genresToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeneralTable gt = new GeneralTable();
            gt.InitDialog(this, "tot_genres", "fullname", 1, "Genre");
            gt.ShowDialog();
        }

        private void publishersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeneralTable gt = new GeneralTable();
            gt.InitDialog(this, "tot_publishers", "fullname", 2, "Publisher");
            gt.ShowDialog();
        }

        private void tagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GeneralTable gt = new GeneralTable();
            gt.InitDialog(this, "tot_tags", "fullname", 4, "Tag");
            gt.ShowDialog();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About ab = new About();
            ab.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region ListView Event Handler Section
        /// <summary>
        /// Paints each cell. Selected rows get Gainsboro; other rows alternate GhostWhite for even
        /// zero-based indexes and White for odd ones. The cell content and the focus rectangle are
        /// drawn next. Nothing is painted while stopListViewRedraw is set or when the index is out
        /// of range.
        /// </summary>
        private void listView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (!this.stopListViewRedraw)
            {
                int i = e.ItemIndex;
                if (i >= 0 && i < listView1.Items.Count)
                {
                    int selectState = ((int)e.ItemState & (int)ListViewItemStates.Selected);

                    Color color;
                    if (selectState != 0)
                    {
                        color = Color.Gainsboro;
                    }
                    else
                    {
                        if (i % 2 != 0)
                        {
                            color = Color.White;
                        }
                        else
                        {
                            color = Color.GhostWhite;
                        }
                    }

                    Graphics g = e.Graphics;
                    Rectangle r2 = e.Bounds;
                    using (SolidBrush brush = new SolidBrush(color))
                    {
                        g.FillRectangle(brush, r2);
                    }

                    // Draw subitem string
                    DrawDetailsSubItems(e);

                    // Draw the focus rect
                    Rectangle r = e.Bounds;
                    e.DrawFocusRectangle(r);
                }
            }
        }

        /// <summary>
        /// Draws each header as bold 8.5-point text on white, 2 pixels in from the header's
        /// top-left corner; only the location of the adjusted rectangle is used.
        /// </summary>
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();

            if (e.ColumnIndex >= 0)
            {
                Graphics g = e.Graphics;
                Rectangle r1;
                PointF p;
                Font f;
                string str;

                Color c = Color.White;
                r1 = e.Bounds;
                using (SolidBrush brush = new SolidBrush(c))
                {
                    g.FillRectangle(brush, r1);
                }

                r1 = e.Bounds;
                r1.Inflate(-2, -2);
                r1.Height = 116;
                Point point = r1.Location;
                str = e.Header.Text;
                f = new Font(e.Font.FontFamily, 8.5F, FontStyle.Bold);
                p = point;
                g.DrawString(str, f, Brushes.Black, p);
                f.Dispose();
            }
        }

        /// <summary>
        /// A double-click edits the first selected book.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.EditBook();
        }

        /// <summary>
        /// A right-click inside the list shows the main context menu; the open, copy, add-from-web
        /// and delete items are disabled when nothing is selected.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)
        {
            Rectangle RectBound = this.listView1.Bounds;
            // modify it because list01 top is 63 px than its top
            RectBound.Y -= 63;

            if (e.Button == MouseButtons.Right)
            {
                Point clientClickPoint = e.Location; 
                if (RectBound.Contains(clientClickPoint))
                {
                    if (this.listView1.SelectedIndices.Count == 0)
                    {
                        this.openBookToolStripMenuItem.Enabled = false;
                        this.copyBooksToToolStripMenuItem.Enabled = false;
                        this.addBookFromWebToolStripMenuItem1.Enabled = false;
                        this.deleteBooksToolStripMenuItem1.Enabled = false;
                    }
                    else
                    {
                        this.openBookToolStripMenuItem.Enabled = true;
                        this.copyBooksToToolStripMenuItem.Enabled = true;
                        this.addBookFromWebToolStripMenuItem1.Enabled = true;
                        this.deleteBooksToolStripMenuItem1.Enabled = true;
                    }

                    // Converts the click point from list coordinates to screen coordinates for
                    // ContextMenuStrip.Show.
                    Point point = new Point(e.X, e.Y);
                    Point screenPoint = this.listView1.PointToScreen(point);
                    this.contextMenuStrip1.Show(screenPoint);
                }
            }
        }

        /// <summary>
        /// Enter edits. Ctrl+Right and Ctrl+Left go to the next and previous page, Ctrl+Up to the
        /// last and Ctrl+Down to the first, each only while the matching page button is enabled.
        /// Delete removes the selected books.
        /// </summary>
        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.EditBook();
            }
            
            else if (e.KeyCode == Keys.Right && e.Modifiers == Keys.Control)
            {
                // go to next page
                if(this.toolStripButton11.Enabled)
                    this.NextPage();
            }
            else if (e.KeyCode == Keys.Left  && e.Modifiers == Keys.Control)
            {
                // go to previous page
                if (this.toolStripButton10.Enabled)
                    this.PreviousPage();
            }
            else if (e.KeyCode == Keys.Up && e.Modifiers == Keys.Control)
            {
                // go to last page
                if (this.toolStripButton13.Enabled)
                    this.LastPage();
            }
            else if (e.KeyCode == Keys.Down && e.Modifiers == Keys.Control)
            {
                // go to first page
                if (this.toolStripButton12.Enabled)
                    this.FirstPage();
            }
            else if(e.KeyCode == Keys.Delete)
            {
                if(this.listView1.SelectedIndices.Count > 0)
                    this.DeleteBook();
            }
        }

        /// <summary>
        /// In Details view, widens or narrows the last column (Tag) so the columns fill the list
        /// width. The designer widths sum to 1096, so a list 1200 wide grows Tag from 120 to 224.
        /// When the list is narrower, Tag gets the width minus the other columns, but never less
        /// than 120: at 961 the others take 976, so Tag becomes 120.
        /// </summary>
        private void listView1_Resize(object sender, EventArgs e)
        {
            int i, end;
            int all_col_width = 0;

            if (this.listView1.View == View.Details)
            {
                end = this.listView1.Columns.Count;
                for (i = 0; i < end; i++)
                {
                    all_col_width += this.listView1.Columns[i].Width;
                }
                if (this.listView1.Size.Width > all_col_width)
                {
                    ColumnHeader ch = this.listView1.Columns[end - 1];
                    ch.Width += this.listView1.Size.Width - all_col_width;
                }
                else if (this.listView1.Size.Width < all_col_width)
                {
                    int k = end - 1, m;
                    // m is minus the total width of all columns except the last.
                    m = this.listView1.Columns[k].Width - all_col_width;

                    if ((this.listView1.Size.Width + m) < 120)
                    {
                        this.listView1.Columns[k].Width = 120;
                    }
                    else
                    {
                        this.listView1.Columns[k].Width = this.listView1.Size.Width + m;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the rating column at its designer width of 106 by cancelling any resize.
        /// </summary>
        private void listView1_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                e.NewWidth = 106;
                e.Cancel = true; 
            }
        }

        /// <summary>
        /// Forces an immediate repaint of the owner-drawn cells after a column width changes.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            listView1.Invalidate();
            listView1.Update();
        }

        /// <summary>
        /// A header click sorts by that column, and clicking the column already sorted flips the
        /// order. The sort code passed is always the header index minus one (title -1 through tag
        /// 8), while the menu index differs; the rating header 2, for example, uses code 1 and menu
        /// 5.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 0:
                    if (titleToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(-1, 0);
                    }

                    break;
                case 1:
                    if (authorToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(0, 1);
                    }
                    break;
                case 2:
                    if (ratingToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(1, 5);
                    }
                    break;
                case 3:
                    if (addingDateToolStripMenuItem.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(2, 7);
                    }
                    break;
                case 4:
                    if (genreToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(3, 2);
                    }
                    break;
                case 5:
                    if (publisherToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(4, 3);
                    }
                    break;
                case 6:
                    if (languageToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(5, 6);
                    }
                    break;
                case 7:
                    if (iSBN10ToolStripMenuItem.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(6, 8);
                    }
                    break;
                case 8:
                    if (iSBN13ToolStripMenuItem.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(7, 9);
                    }
                    break;
                case 9:
                    if (tagToolStripMenuItem1.Checked)
                    {
                        SortAscDesc(!this.viewSortingOrder);
                    }
                    else
                    {
                        SortViewColumns(8, 4);
                    }
                    break;
            }
        }
        #endregion

        #region comboBox Event Handlers
        /// <summary>
        /// Page-size change. It is skipped while toolStripLabel9 shows its four-space designer
        /// text, which is still the case when FirstUpdate sets the first selection. Otherwise it
        /// returns to page 1, recomputes the page count from the collection total, sets BooksxPage
        /// with offset 0, refetches and rebuilds, and sets the buttons for page 1.
        /// </summary>
        private void toolStripComboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((String.Compare(this.toolStripLabel9.Text, "    ") != 0))
            {
                // when reset, go back to first page
                this.toolStripLabel9.Text = "1";
                long booksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                // For example, 120 books at 50 per page give 119/50 + 1 = 3 pages.
                long nPages = (this.CurrentCollection.TotBooks - 1) / booksxPage;
                nPages += 1;
                this.toolStripLabel11.Text = nPages.ToString();
                // reset booksxpage and offset
                this._currentCollection.BooksxPage = Convert.ToInt32((string)this.toolStripComboBox5.ComboBox.SelectedItem);
                this._currentCollection.BooksOffset = 0;
                int sortcol;
                if (this.viewSortingOrder)
                {
                    sortcol = this.viewSortingColumn + 2;
                }
                else
                {
                    sortcol = -2 - this.viewSortingColumn;
                }
                this._currentCollection.GetBookCollection(sortcol, false);
                this.listView1.Items.Clear();
                this.InitView();
                this.toolStripButton10.Enabled = false;
                this.toolStripButton12.Enabled = false;
                if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                    this.toolStripButton11.Enabled = true;
                else
                    this.toolStripButton11.Enabled = false;
                if (Convert.ToInt64(this.toolStripLabel11.Text) > 1)
                    this.toolStripButton13.Enabled = true;
                else
                    this.toolStripButton13.Enabled = false;
                    
            }
        }
        #endregion

        #region ToolStripTextBox Event Handler Section
        /// <summary>
        /// The lookup boxes keep their placeholder in Tag and show it in the InactiveCaption colour
        /// while idle. Entering clears the text and switches to black; the flag is cleared first,
        /// so the resulting TextChanged sees empty text and does nothing.
        /// </summary>
        private void textBox1_FocusEnter(object sender, EventArgs e)
        {
            ToolStripTextBox tb1 = (ToolStripTextBox)sender;
            
            this.isLocalFieldChosen = false;
            tb1.Text = "";
            Color newColor = Color.Black;
            tb1.ForeColor = newColor;

        }

        /// <summary>
        /// Closes the suggestion menu and restores the placeholder; the flag is set first so
        /// TextChanged treats the change as a restore, not a lookup.
        /// </summary>
        private void textBox1_FocusLeave(object sender, EventArgs e)
        {
            ToolStripTextBox tb1 = (ToolStripTextBox)sender;
            this.contextMenuStrip2.Close();
            this.isLocalFieldChosen = true;
            Color newColor = Color.FromKnownColor(KnownColor.InactiveCaption);
            tb1.ForeColor = newColor;
            tb1.Text = (String)tb1.Tag;
        }

        /// <summary>
        /// A click on a box still showing its placeholder clears it the same way entering does.
        /// </summary>
        private void textBox1_Click(object sender, EventArgs e)
        {
            ToolStripTextBox tb1 = (ToolStripTextBox)sender;
            if (String.Compare(tb1.Text, (String)tb1.Tag) == 0)
            {
                this.isLocalFieldChosen = false;
                tb1.Text = "";
                Color newColor = Color.Black;
                tb1.ForeColor = newColor;
            }
        }

        /// <summary>
        /// Rebuilds the suggestion menu on every edit. The table searched is item 0 of
        /// Module1.LookupFields for the box's placeholder. Names starting with the typed text come
        /// first, then names containing it elsewhere, with the text trimmed and quotes escaped for
        /// the filter. No match closes the menu.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            ToolStripTextBox tb1 = (ToolStripTextBox)sender;
            if (this.isLocalFieldChosen)
            {
                // This branch handles the restore after focus leaves or a suggestion is picked: it
                // clears the flag and applies the placeholder again.
                this.isLocalFieldChosen = false;
                Color newColor = Color.FromKnownColor(KnownColor.InactiveCaption);
                tb1.ForeColor = newColor;
                tb1.Text = (String)tb1.Tag;
            }
            else if(String.Compare(tb1.Text, "") != 0)
            {
                this.contextMenuStrip2.Items.Clear();
                this.contextMenuStrip2.AutoSize = true;
                List<String> k = Module1.LookupFields((String)(tb1.Tag));

                // first retrieve all element that starts with
                // toolStripTextBox1.Text, store in DataRow arraydr
                DataRow[] dr = (_currentCollection.CollectionDataSet.Tables[k[0]]).Select(String.Format("FullName like '{0}%'", Module1.EscapeQuotes(Module1.TrimText(tb1.Text), "'")));

                // retrieve all elements that
                // contain toolStripTextBox1.Text but
                // don't begin with it! in dr1
                DataRow[] dr1 = (_currentCollection.CollectionDataSet.Tables[k[0]]).Select(String.Format("FullName like '%{0}%' and FullName not like '{0}%'", Module1.EscapeQuotes(Module1.TrimText(tb1.Text), "'")));

                // concat the two above array in one: dra
                int len1 = dr.Length;
                if (len1 <= 0 && dr1.Length <= 0)
                {
                    this.contextMenuStrip2.Close();
                    return;
                }
                else
                {
                    DataRow[] dra = new DataRow[dr1.Length + len1];
                    if (len1 > 0) { dr.CopyTo(dra, 0); }
                    // dr1 is copied after all the dr rows, so prefix matches are listed first.
                    if (dr1.Length > 0) { dr1.CopyTo(dra, dr.Length); }
                    // transform them in toolstripmenutext
                    ToolStripMenuItem[] dra1 = Array.ConvertAll(dra, new Converter<DataRow, ToolStripMenuItem>(DataRowToMenuItem));
                    // add to contextmenu
                    this.contextMenuStrip2.Items.AddRange(dra1);
                    
                    // compute contextmenu size
                    int width = this.contextMenuStrip2.Size.Width;
                    // The width is read while AutoSize is still on, so it fits the items; AutoSize
                    // is then turned off so the fixed height set below takes effect.
                    this.contextMenuStrip2.AutoSize = false;
                    int height;
                    // if total element greater than 10 write 10
                    if (this.contextMenuStrip2.Items.Count > 10) {height = 220;} else {height = this.contextMenuStrip2.Items.Count * 22 + 3;}
                    // Each item takes 22 pixels, plus 3 overall: 4 matches give 91, and more than
                    // 10 are capped at 220.
                    Size contMenuDim = new Size(width, height);
                    this.contextMenuStrip2.Size = contMenuDim;
                    
                    // compute offset position
                    Point loc = toolStrip2.Location;
                    // Places the menu so its bottom edge meets the top of the text box:
                    // toolStrip2's form location plus the box's offset in the strip, minus the
                    // menu height.
                    loc.X += tb1.Bounds.Left;
                    loc.Y += tb1.Bounds.Top;
                    loc.Y -= this.contextMenuStrip2.Size.Height;
                    
                    // AutoClose off keeps the menu open while the user types; Form1_Deactivate
                    // turns it back on.
                    this.contextMenuStrip2.AutoClose = false;
                    this.contextMenuStrip2.ShowCheckMargin = false;
                    this.contextMenuStrip2.ShowImageMargin = false;
                    // save textbox for owner
                    this.contextMenuStrip2.Tag = tb1;
                    // Show the context menu.
                    Point screenPoint = this.PointToScreen(loc);
                    this.contextMenuStrip2.Show(screenPoint);
                    // Showing the menu moves focus away, so focus and the caret are put back at
                    // the end of the text and typing can continue.
                    tb1.Focus();
                    tb1.Select(tb1.Text.Length, 0);
                }
            }
        }

        /// <summary>
        /// Up or Down moves focus into a non-empty suggestion menu and marks it so Form1_Deactivate
        /// leaves it open. Enter closes the menu and looks for an exact name match. A match
        /// restores the placeholder and opens SetValues with the trimmed name and the row's column
        /// 0 as id; no match shows a message.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            ToolStripTextBox tb1 = (ToolStripTextBox)sender;

            if ((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down))
            {
                if (this.contextMenuStrip2.Items.Count > 0)
                {
                    this.isFocusToTooltip = true;

                    this.contextMenuStrip2.Focus();
                    e.Handled = true;
                }
            }
            else
            {
                if (e.KeyCode == Keys.Return)
                {
                    this.isFocusToTooltip = false;
                    this.contextMenuStrip2.Close();

                    List<String> k = Module1.LookupFields((String)(tb1.Tag));
                    DataRow[] dr = (_currentCollection.CollectionDataSet.Tables[k[0]]).Select(String.Format("FullName = '{0}'", Module1.EscapeQuotes(Module1.TrimText(tb1.Text), "'")));
                    if (dr.Length > 0)
                    {
                        String plain_text = tb1.Text;
                        Color newColor = Color.FromKnownColor(KnownColor.InactiveCaption);
                        tb1.ForeColor = newColor;
                        tb1.Text = (String)tb1.Tag;
                        ShowSetValues(Module1.TrimText(plain_text), (String)(tb1.Tag), (Int64)(dr[0][0]));
                    }
                    else
                    {
                        MessageBox.Show("No books in the current collection associated with the typed name");
                    }
                }
            }
            // Any key reaching a box that still shows its placeholder clears it to empty black
            // text; this also happens right after a successful Enter.
            if (String.Compare(tb1.Text, (String)tb1.Tag) == 0)
            {
                this.isLocalFieldChosen = false;
                tb1.Text = "";
                Color newColor = Color.Black;
                tb1.ForeColor = newColor;
            }
        }

        /// <summary>
        /// Cancels the Return character, because Enter is handled in KeyDown.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            const char cr = (char)Keys.Return;
            if (e.KeyChar == cr)
            {
                e.KeyChar = (char)0;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles a picked suggestion. The text box comes from the menu Tag set in
        /// textBox1_TextChanged, and the placeholder is restored with the flag set so no lookup
        /// runs. SetValues then opens for the row whose name equals the clicked text, using its
        /// column 0 as id.
        /// </summary>
        private void contextMenuStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ContextMenuStrip cs = (ContextMenuStrip)sender;
            ToolStripTextBox tb1 = (ToolStripTextBox)(cs.Tag);

            this.isLocalFieldChosen = true;

            Color newColor = Color.FromKnownColor(KnownColor.InactiveCaption);
            tb1.ForeColor = newColor;
            tb1.Text = (String)tb1.Tag;
            this.isFocusToTooltip = true;
            this.contextMenuStrip2.Close();
            // get item clicked
            List<String> k = Module1.LookupFields((String)(tb1.Tag));
            DataRow[] dr = (_currentCollection.CollectionDataSet.Tables[k[0]]).Select(String.Format("FullName = '{0}'", Module1.EscapeQuotes(e.ClickedItem.Text, "'")));

            // show details
            ShowSetValues(e.ClickedItem.Text, (String)(tb1.Tag), (Int64)(dr[0][0]));
        }
        #endregion

        #region OpenFileDialog Event Handler Section

        /// <summary>
        /// Copies the selected books into the chosen collection; the status code from
        /// CopyBookToCollection is not used here.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            CopyBookToCollection(this.openFileDialog1.FileName);
        }

        /// <summary>
        /// Switches collections only when CheckDatabaseAccess returns one; otherwise the current
        /// collection stays.
        /// </summary>
        private void openFileDialog2_FileOk(object sender, CancelEventArgs e)
        {
            Collection newColl = Collection.CheckDatabaseAccess(this.openFileDialog2.FileName);
            if (newColl != null)
            {
                OpenColletion(newColl, this.openFileDialog2.FileName);
            }
        }

        /// <summary>
        /// Imports the chosen text file into the current collection with the current sort code, and
        /// refreshes the page only when the import reports success.
        /// </summary>
        private void openFileDialog3_FileOk(object sender, CancelEventArgs e)
        {
            int sortcol;
            if (this.viewSortingOrder)
            {
                sortcol = this.viewSortingColumn + 2;
            }
            else
            {
                sortcol = -2 - this.viewSortingColumn;
            }
            if (this._currentCollection.ImportBooksToCollection(this.openFileDialog3.FileName, sortcol))
                this.UpdateView();
        }


        #endregion

        #region SaveFileDialog Event Handler Section

        /// <summary>
        /// Creates the file through Collection.CreateNewCollection and switches to it only when
        /// that returns a collection.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
            Collection newColl = Collection.CreateNewCollection(this.saveFileDialog1.FileName);
            if (newColl != null)
            {
                CreateNewColletion(newColl, this.saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Exports the current collection to the chosen file.
        /// </summary>
        private void saveFileDialog2_FileOk(object sender, CancelEventArgs e)
        {
            this._currentCollection.ExportCollection(this.saveFileDialog2.FileName);
        }

        #endregion


        #region Toolbar Event Handler Section

        /// <summary>
        /// Closes the suggestion menu when the form loses activation, unless the cursor is inside
        /// the form or focus was just handed to the menu, and never while the menu itself has
        /// focus. Unless the form is closing, it then clears isFocusToTooltip and turns AutoClose
        /// back on, so the menu closes on its own again.
        /// </summary>
        private void Form1_Deactivate(object sender, EventArgs e)
        {
            int res;
            if (this.Bounds.Contains(Cursor.Position) || this.isFocusToTooltip)
            {
                res = 1;
            }
            else
            {
                res = 0;
            }
            if (!this.contextMenuStrip2.Focused && res == 0)
            {
                this.contextMenuStrip2.Close();
            }
            if (!this.isClosing)
            {
                this.isFocusToTooltip = false;
                this.contextMenuStrip2.AutoClose = true;
            }
        }

        private void Form1_Closing(object sender, FormClosingEventArgs e)
        {
            // Marks closing so that Form1_Deactivate stops changing the menu state.
            this.isClosing = true;
        }

        #endregion

    }
}
