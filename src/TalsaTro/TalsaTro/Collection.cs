/*
 * Keeps one book collection in a SQLite file and fills a DataSet that the forms read. A collection
 * is created with CreateNewCollection or opened with CheckDatabaseAccess, then InitCollection runs
 * InitMandatory, UpdateSetValues and GetBookCollection in that order, stopping at the first that
 * fails. Each book row stores its authors, genres, publishers, serie and tags as text lists of IDs
 * into the five general tables. NamesToIds and IdsToNames translate between names and those lists,
 * and ListFilter matches one ID inside a list in SQL. FreeSearchList is shared state that
 * SearchFilter turns into the WHERE clause used both for the book count and for the page. Each
 * public operation opens and closes its own connection, and most report errors in a message box
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Devart.Data.SQLite;

namespace TalsaTro
{
    // One collection: a SQLite file holding its books and its own general tables.
    public class Collection
    {
        /// <summary>
        /// One criterion of the active search; FreeSearchList keeps them in the order they are
        /// joined.
        /// </summary>
        public class FreeSearch
        {
            // Field: a column of books; Comparison: starts with, ends with, contains, is, less than, greater than, between;
            // Join: how it joins the criteria before it ("and", "or").
            public String Field { get; set; }
            public String Comparison { get; set; }
            public String Value { get; set; }
            /// <summary>
            /// Read only by the "between" comparison, as its upper bound.
            /// </summary>
            public String Value2 { get; set; }
            /// <summary>
            /// Ignored on the first criterion, since nothing comes before it; any text other than
            /// "or" (in any case) joins with AND.
            /// </summary>
            public String Join { get; set; }
        }

        // the columns of a page: |sortcol| is the index of the sorting one, the cover stands at 12
        private static readonly String[] PageColumns = { "id", "title", "authors", "rating", "added", "genres", "publishers",
            "language", "isbn10", "isbn13", "tags", "modified", "cover" };
        // general tables and the book field that holds their IDs, by field type: 0 author, 1 genre, 2 publisher, 3 serie, 4 tag
        public static readonly String[] GeneralTables = { "authors", "genres", "publishers", "series", "tags" };
        /// <summary>
        /// Same index as GeneralTables: the type numbers 0 to 4 used by NamesToIds, IdsToNames and
        /// the general-value methods pick a table and its book column together, e.g. type 3 is the
        /// table "series" and the book column "serie".
        /// </summary>
        public static readonly String[] GeneralFields = { "authors", "genres", "publishers", "serie", "tags" };
        /// <summary>
        /// Column order of the CST text and the XML export; ImportBooksToCollection reads the
        /// fields by these positions, e.g. the rating at index 8.
        /// </summary>
        public static readonly String[] CstFields = { "Title", "Authors", "Genres", "Publisher", "Serie", "Tags", "Language",
            "Format", "Rating", "ISBN-10", "ISBN-13" };

        /// <summary>
        /// The list columns of books (authors, genres, publishers, serie, tags) hold IDs of the
        /// general tables as text, not names. FullName is UNIQUE in each general table, so adding
        /// or renaming to a name already present fails. added and modified are text timestamps.
        /// </summary>
        private const String Schema =
            "CREATE TABLE books (id INTEGER PRIMARY KEY AUTOINCREMENT, title TEXT NOT NULL, authors TEXT, rating INT NOT NULL DEFAULT 0, " +
            "added TEXT, genres TEXT, publishers TEXT, language TEXT, isbn10 TEXT, isbn13 TEXT, tags TEXT, modified TEXT, cover BLOB, " +
            "serie TEXT, format TEXT);" +
            "CREATE TABLE authors (ID INTEGER PRIMARY KEY AUTOINCREMENT, FullName TEXT NOT NULL UNIQUE);" +
            "CREATE TABLE genres (ID INTEGER PRIMARY KEY AUTOINCREMENT, FullName TEXT NOT NULL UNIQUE);" +
            "CREATE TABLE publishers (ID INTEGER PRIMARY KEY AUTOINCREMENT, FullName TEXT NOT NULL UNIQUE);" +
            "CREATE TABLE series (ID INTEGER PRIMARY KEY AUTOINCREMENT, FullName TEXT NOT NULL UNIQUE);" +
            "CREATE TABLE tags (ID INTEGER PRIMARY KEY AUTOINCREMENT, FullName TEXT NOT NULL UNIQUE);";

        /// <summary>
        /// Holds the general tables from UpdateSetValues, the "tot_" tables from
        /// GetGeneralValuesFullname and the "book collection" page; InitMandatory replaces it with
        /// an empty one.
        /// </summary>
        private DataSet _collectionDataSet = new DataSet();
        /// <summary>
        /// Cover thumbnails at 96x128; the small list uses 24x32, the same 3:4 shape.
        /// </summary>
        private ImageList _largeImageList;
        private ImageList _smallImageList;
        private List<FreeSearch> _freeSearchList = new List<FreeSearch>();

        public String Name { get; set; }
        public String Path { get; set; }
        /// <summary>
        /// The window of the current page counts books, not pages: with 60 books and BooksxPage 25,
        /// the offsets 0, 25 and 50 give pages of 25, 25 and 10 books.
        /// </summary>
        public long BooksOffset { get; set; }
        public long BooksxPage { get; set; }
        /// <summary>
        /// The number of books that match the active search, set by UpdateSetValues.
        /// </summary>
        public long TotBooks { get; private set; }
        /// <summary>
        /// The book that AddNewBookToDatabase inserts; its Id is set once the insert succeeds.
        /// </summary>
        public Book NewBook { get; set; }

        public DataSet CollectionDataSet
        {
            get { return this._collectionDataSet; }
        }

        public ImageList LargeImageList
        {
            get { return this._largeImageList; }
        }

        public ImageList SmallImageList
        {
            get { return this._smallImageList; }
        }

        public List<FreeSearch> FreeSearchList
        {
            get { return this._freeSearchList; }
            set { this._freeSearchList = value; }
        }

        /// <summary>
        /// Only the static factories create instances, so each collection starts with a path that
        /// has been created or checked.
        /// </summary>
        private Collection(String fileName)
        {
            this.Path = fileName;
            this.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
        }

        private SQLiteConnection OpenConnection()
        {
            // The caller owns the open connection and closes it through a using block.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + this.Path);
            conn.Open();
            return conn;
        }

        private static SQLiteCommand NewCommand(SQLiteConnection conn, String sql, params object[] values)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        /// <summary>
        /// The DataTable gets tableName, which is the name ReplaceTable stores it under in the
        /// DataSet.
        /// </summary>
        private static DataTable Query(SQLiteConnection conn, String tableName, String sql, params object[] values)
        {
            DataTable table = new DataTable(tableName);
            using (SQLiteCommand cmd = NewCommand(conn, sql, values))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Returns the number of rows changed, which callers use to tell success from a missing
        /// row.
        /// </summary>
        private static int Execute(SQLiteConnection conn, String sql, params object[] values)
        {
            using (SQLiteCommand cmd = NewCommand(conn, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// ExecuteScalar gives null when the query returns no row, which NamesToIds and IdsToNames
        /// use to detect a missing name or ID.
        /// </summary>
        private static object Scalar(SQLiteConnection conn, String sql, params object[] values)
        {
            using (SQLiteCommand cmd = NewCommand(conn, sql, values))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Any file already at fileName is deleted first, so the new collection always starts
        /// empty; on failure the user is told and null is returned.
        /// </summary>
        public static Collection CreateNewCollection(String fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                Collection coll = new Collection(fileName);
                using (SQLiteConnection conn = coll.OpenConnection())
                {
                    Execute(conn, Schema);
                }
                return coll;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to create the collection " + fileName + "\n" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// A file counts as a collection when all six expected tables exist by name; other tables
        /// do not matter. A missing file, an unreadable one or a count other than 6 all end in the
        /// same message and null.
        /// </summary>
        public static Collection CheckDatabaseAccess(String fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    Collection coll = new Collection(fileName);
                    using (SQLiteConnection conn = coll.OpenConnection())
                    {
                        object count = Scalar(conn, "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name IN " +
                            "('books', 'authors', 'genres', 'publishers', 'series', 'tags')");
                        if (Convert.ToInt32(count) == 6)
                        {
                            return coll;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            MessageBox.Show("The file " + fileName + " is not a TalsaTro collection");
            return null;
        }

        // what every use of a collection needs: its data set, its image lists, a page size
        public bool InitMandatory()
        {
            // A fresh DataSet drops every table read before, so the readers must run again after
            // this.
            this._collectionDataSet = new DataSet();
            this._largeImageList = new ImageList();
            this._largeImageList.ImageSize = new Size(96, 128);
            this._smallImageList = new ImageList();
            this._smallImageList.ImageSize = new Size(24, 32);
            // A page size of zero or below would give an empty LIMIT window, so it falls back to
            // 25.
            if (this.BooksxPage <= 0)
            {
                this.BooksxPage = 25;
            }
            return File.Exists(this.Path);
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first step that returns false, so no page is read when
        /// the file is gone or the count fails.
        /// </summary>
        public bool InitCollection(int sortcol)
        {
            return this.InitMandatory() && this.UpdateSetValues() && this.GetBookCollection(sortcol, false);
        }

        /// <summary>
        /// Wrapping the list in ';' on both sides lets a single pattern match an ID at any place
        /// without matching part of another: ";3;7;" contains ";7;" but not ";1;" for a list "3;7",
        /// and ID 1 never matches "11".
        /// </summary>
        private static String ListFilter(String field, String id)
        {
            return String.Format("(';' || b.{0} || ';') LIKE ('%;' || {1} || ';%')", field, id);
        }

        // the WHERE clause of the active search, its values added to values
        private String SearchFilter(List<object> values)
        {
            StringBuilder where = new StringBuilder();
            foreach (FreeSearch fs in this._freeSearchList)
            {
                // p is taken before this criterion adds its values, so its placeholders start
                // right after those of earlier criteria: a first "between" uses @p0 and @p1, and
                // the next criterion then uses @p2.
                String field = fs.Field, cond;
                int p = values.Count;
                int type = Array.IndexOf(GeneralFields, field);
                String target = (type >= 0) ? "g.FullName" : "b." + field;
                // the rating compares as a number, the other fields as text, in the bookshelf's order
                object value = fs.Value, value2 = fs.Value2;
                // A general field compares against the names in its table (g), other fields
                // against the book column itself.
                String compared = target + " COLLATE NOCASE";
                if (field == "rating")
                {
                    // A rating that is not a number throws here; both callers catch it and show a
                    // message.
                    value = Convert.ToInt32(fs.Value);
                    value2 = Convert.ToInt32(fs.Value2);
                    compared = target;
                }
                switch (fs.Comparison)
                {
                    case "less than":
                        cond = compared + " < @p" + p;
                        values.Add(value);
                        break;
                    case "greater than":
                        cond = compared + " > @p" + p;
                        values.Add(value);
                        break;
                    case "between":
                        cond = compared + " BETWEEN @p" + p + " AND @p" + (p + 1);
                        values.Add(value);
                        values.Add(value2);
                        break;
                    case "is":
                        // "is" binds the raw text, even for the rating, and compares without case.
                        cond = target + " = @p" + p + " COLLATE NOCASE";
                        values.Add(fs.Value);
                        break;
                    default:
                        // The backslash is escaped first so that the escapes added for % and _ are
                        // not doubled; the value is then matched literally. "contains" and any
                        // unknown comparison get % at both ends, "starts with" only at the end,
                        // "ends with" only at the start: "Tol" as "starts with" gives "Tol%".
                        String pattern = fs.Value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
                        if (fs.Comparison != "starts with") { pattern = "%" + pattern; }
                        if (fs.Comparison != "ends with") { pattern = pattern + "%"; }
                        cond = target + " LIKE @p" + p + " ESCAPE '\\'";
                        values.Add(pattern);
                        break;
                }
                // For a general field the book matches when any name in its list meets the
                // condition, e.g. authors "contains" "Aust" finds books with at least one author
                // whose name holds "Aust".
                if (type >= 0)
                {
                    cond = String.Format("EXISTS (SELECT 1 FROM {0} g WHERE {1} AND {2})", GeneralTables[type], cond, ListFilter(field, "g.ID"));
                }
                // Criteria are chained without extra brackets, so SQL precedence applies: a AND b
                // OR c reads as (a AND b) OR c.
                if (where.Length > 0)
                {
                    where.Append(String.Compare(fs.Join, "or", true) == 0 ? " OR " : " AND ");
                }
                where.Append("(" + cond + ")");
            }
            return where.Length > 0 ? " WHERE " + where : "";
        }

        /// <summary>
        /// Counts the books that match the search, then reloads each general table with only the
        /// names used by at least one book, sorted without case. Those name lists ignore the search
        /// and keep the table names "authors" to "tags" in the DataSet.
        /// </summary>
        public bool UpdateSetValues()
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    List<object> values = new List<object>();
                    String where = this.SearchFilter(values);
                    // The same WHERE clause as GetBookCollection, so TotBooks and the pages agree.
                    this.TotBooks = Convert.ToInt64(Scalar(conn, "SELECT count(*) FROM books b" + where, values.ToArray()));
                    for (int i = 0; i < GeneralTables.Length; i++)
                    {
                        this.ReplaceTable(Query(conn, GeneralTables[i], String.Format(
                            "SELECT ID, FullName FROM {0} g WHERE EXISTS (SELECT 1 FROM books b WHERE {1}) ORDER BY FullName COLLATE NOCASE",
                            GeneralTables[i], ListFilter(GeneralFields[i], "g.ID"))));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read the collection " + this.Path + "\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Loads every name of each general table, used or not, as "tot_authors" to "tot_tags",
        /// apart from the used-only tables of UpdateSetValues.
        /// </summary>
        public bool GetGeneralValuesFullname()
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    foreach (String table in GeneralTables)
                    {
                        this.ReplaceTable(Query(conn, "tot_" + table, "SELECT ID, FullName FROM " + table + " ORDER BY FullName COLLATE NOCASE"));
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read the general tables of " + this.Path + "\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// DataSet.Tables.Add throws on a name already present, so an older table of that name is
        /// removed first.
        /// </summary>
        private void ReplaceTable(DataTable table)
        {
            if (this._collectionDataSet.Tables.Contains(table.TableName))
            {
                this._collectionDataSet.Tables.Remove(table.TableName);
            }
            this._collectionDataSet.Tables.Add(table);
        }

        // the page at BooksOffset of BooksxPage books, ordered by the column |sortcol|, descending when sortcol < 0
        public bool GetBookCollection(int sortcol, bool allBooks)
        {
            try
            {
                // Math.Abs picks the column and the sign picks the direction: -1 sorts by title
                // descending. Index 0 sorts by id and can only ascend, since -0 is 0. An index
                // outside PageColumns throws and is reported by the catch.
                String column = PageColumns[Math.Abs(sortcol)];
                String order = "b." + column;
                if (column == "authors" || column == "genres" || column == "publishers" || column == "tags")
                {
                    // A list column sorts by the name whose ID is the leading integer of the list
                    // as SQLite's CAST reads it, so "5;9" sorts under the name with ID 5.
                    order = String.Format("(SELECT FullName FROM {0} WHERE ID = CAST(b.{0} AS INTEGER))", column);
                }
                String dir = (sortcol < 0) ? " DESC" : "";
                List<object> values = new List<object>();
                // Ordering by b.id last, in the same direction, gives ties a fixed order so LIMIT
                // and OFFSET pages neither repeat nor skip books.
                String sql = "SELECT b." + String.Join(", b.", PageColumns) + " FROM books b" + this.SearchFilter(values) +
                    " ORDER BY " + order + " COLLATE NOCASE" + dir + ", b.id" + dir;
                // allBooks reads every matching book and ignores BooksOffset and BooksxPage.
                if (!allBooks)
                {
                    sql += " LIMIT " + this.BooksxPage + " OFFSET " + this.BooksOffset;
                }
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    this.ReplaceTable(Query(conn, "book collection", sql, values.ToArray()));
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read the books of " + this.Path + "\n" + e.Message);
                return false;
            }
        }

        // the IDs of names in a general table, the missing names added
        private static String NamesToIds(SQLiteConnection conn, int type, List<String> names)
        {
            // Empty names are skipped and a name seen twice keeps one ID; a name not in the table
            // is inserted and its new ID used. The lookup is an exact match, so names differing
            // only in case become separate rows.
            List<String> ids = new List<String>();
            foreach (String name in names)
            {
                String n = Module1.TrimText(name);
                if (n.Length == 0)
                {
                    continue;
                }
                object id = Scalar(conn, "SELECT ID FROM " + GeneralTables[type] + " WHERE FullName = @p0", n);
                if (id == null)
                {
                    Execute(conn, "INSERT INTO " + GeneralTables[type] + " (FullName) VALUES (@p0)", n);
                    // last_insert_rowid belongs to the connection, so it must run on the same
                    // connection as the INSERT.
                    id = Scalar(conn, "SELECT last_insert_rowid()");
                }
                if (!ids.Contains(id.ToString()))
                {
                    ids.Add(id.ToString());
                }
            }
            return Module1.JoinItems(ref ids, ";", ";");
        }

        private static List<String> IdsToNames(SQLiteConnection conn, int type, object ids)
        {
            List<String> list = new List<String>();
            List<String> names = new List<String>();
            // A NULL column arrives as DBNull, which is not a string, and gives an empty list; IDs
            // with no row in the table are skipped. A piece that is not a number throws in
            // Convert.ToInt64.
            Module1.SplitIds(ref list, ids as String ?? "");
            foreach (String id in list)
            {
                object name = Scalar(conn, "SELECT FullName FROM " + GeneralTables[type] + " WHERE ID = @p0", Convert.ToInt64(id));
                if (name != null)
                {
                    names.Add((String)name);
                }
            }
            return names;
        }

        private static object[] BookValues(SQLiteConnection conn, Book book)
        {
            return new object[] { book.Title, NamesToIds(conn, 0, book.Authors), book.Rating, NamesToIds(conn, 1, book.Genres),
                NamesToIds(conn, 2, new List<String> { book.Publisher }), book.Language, book.Isbn10, book.Isbn13,
                NamesToIds(conn, 4, book.Tags), book.Cover, NamesToIds(conn, 3, new List<String> { book.Serie }), book.Format,
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
        }

        private long InsertBook(SQLiteConnection conn, Book book)
        {
            // added and modified both take @p12, so a new book gets the same timestamp in both.
            Execute(conn, "INSERT INTO books (title, authors, rating, genres, publishers, language, isbn10, isbn13, tags, cover, serie, " +
                "format, modified, added) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p12)",
                BookValues(conn, book));
            return Convert.ToInt64(Scalar(conn, "SELECT last_insert_rowid()"));
        }

        // adds NewBook; its id as text, "-1" when it fails (the caller reads its page again, in its sortcol order)
        public String AddNewBookToDatabase(int sortcol)
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    // A null NewBook throws here and ends in the message and "-1".
                    this.NewBook.Id = this.InsertBook(conn, this.NewBook);
                }
                return this.NewBook.Id.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to add the book to " + this.Path + "\n" + e.Message);
            }
            return "-1";
        }

        public bool UpdateBookInDatabase(Book book)
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    // The book's id is appended as @p13, after the 13 values of BookValues; added
                    // is left as it was.
                    List<object> values = new List<object>(BookValues(conn, book));
                    values.Add(book.Id);
                    Execute(conn, "UPDATE books SET title = @p0, authors = @p1, rating = @p2, genres = @p3, publishers = @p4, language = @p5, " +
                        "isbn10 = @p6, isbn13 = @p7, tags = @p8, cover = @p9, serie = @p10, format = @p11, modified = @p12 WHERE id = @p13",
                        values.ToArray());
                }
                // true even when no row has that id, since the changed row count is not checked.
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to save the book in " + this.Path + "\n" + e.Message);
                return false;
            }
        }

        // the book with its names; null when there is none
        public Book GetBookFromDatabase(long id)
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    DataTable t = Query(conn, "book", "SELECT * FROM books WHERE id = @p0", id);
                    if (t.Rows.Count == 0)
                    {
                        return null;
                    }
                    DataRow r = t.Rows[0];
                    Book book = new Book();
                    book.Id = id;
                    book.Title = r["title"].ToString();
                    book.Authors = IdsToNames(conn, 0, r["authors"]);
                    book.Genres = IdsToNames(conn, 1, r["genres"]);
                    // publishers and serie hold a list of at most one ID, so joining gives the
                    // single name, or an empty string when there is none.
                    book.Publisher = String.Join("", IdsToNames(conn, 2, r["publishers"]).ToArray());
                    book.Serie = String.Join("", IdsToNames(conn, 3, r["serie"]).ToArray());
                    book.Tags = IdsToNames(conn, 4, r["tags"]);
                    book.Rating = Convert.ToInt32(r["rating"]);
                    book.Language = r["language"].ToString();
                    book.Format = r["format"].ToString();
                    book.Isbn10 = r["isbn10"].ToString();
                    book.Isbn13 = r["isbn13"].ToString();
                    // A NULL cover is DBNull, and "as" turns it into null.
                    book.Cover = r["cover"] as byte[];
                    book.Added = r["added"].ToString();
                    book.Modified = r["modified"].ToString();
                    return book;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read the book from " + this.Path + "\n" + e.Message);
                return null;
            }
        }

        // 10 when deleted (after the last one of a selection the caller reads its page again, in its sortcol order)
        public int DeleteBookFromDatabase(long id, int sortcol, bool lastOne)
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    // 10 only when exactly one row was deleted; 0 when no book had the id or on
                    // error. The general names the book used stay in their tables and drop out of
                    // the UpdateSetValues lists once no book uses them.
                    return Execute(conn, "DELETE FROM books WHERE id = @p0", id) == 1 ? 10 : 0;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to delete the book from " + this.Path + "\n" + e.Message);
                return 0;
            }
        }

        // the distinct values of a text field of the books (language, format)
        public List<String> GetFieldValues(String field)
        {
            List<String> values = new List<String>();
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    // NULL values are left out too, since NULL <> '' is not true; on error the
                    // list is empty or holds what was read so far.
                    foreach (DataRow r in Query(conn, field, "SELECT DISTINCT " + field + " FROM books WHERE " + field +
                        " <> '' ORDER BY " + field + " COLLATE NOCASE").Rows)
                    {
                        values.Add(r[0].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to read the books of " + this.Path + "\n" + e.Message);
            }
            return values;
        }

        // the books (id, title) whose field holds the general value ID
        public DataTable GetBooksByValue(String field, long id)
        {
            // Errors are not caught here; they reach the caller.
            using (SQLiteConnection conn = this.OpenConnection())
            {
                return Query(conn, "books", "SELECT b.id, b.title FROM books b WHERE " + ListFilter(field, "@p0") +
                    " ORDER BY b.title COLLATE NOCASE", id);
            }
        }

        // general tables: add, rename, delete (a value that books use is not deleted: 0); false or -1 on error, told to the user
        public bool AddGeneralValue(int type, String name)
        {
            // A duplicate name breaks the UNIQUE constraint, which ChangeGeneralTable reports,
            // returning -1 and so false.
            return this.ChangeGeneralTable("INSERT INTO " + GeneralTables[type] + " (FullName) VALUES (@p0)", name) == 1;
        }

        public bool RenameGeneralValue(int type, long id, String name)
        {
            // 0 rows when the ID does not exist, so false without a message; renaming to an
            // existing name fails as in AddGeneralValue.
            return this.ChangeGeneralTable("UPDATE " + GeneralTables[type] + " SET FullName = @p0 WHERE ID = @p1", name, id) == 1;
        }

        public int DeleteGeneralValue(int type, long id)
        {
            // @p0 appears twice but binds once. The result is 1 when deleted, 0 when any book uses
            // the value or the ID is missing, -1 on error.
            return this.ChangeGeneralTable("DELETE FROM " + GeneralTables[type] + " WHERE ID = @p0 AND NOT EXISTS (SELECT 1 FROM books b WHERE " +
                ListFilter(GeneralFields[type], "@p0") + ")", id);
        }

        /// <summary>
        /// The affected row count, or -1 after the message; the callers turn it into their own
        /// results.
        /// </summary>
        private int ChangeGeneralTable(String sql, params object[] values)
        {
            try
            {
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    return Execute(conn, sql, values);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to change the general table\n" + e.Message);
                return -1;
            }
        }

        // CST text: a header line, then a book a line, its fields (CstFields) separated by tabs, lists joined with "; ";
        // true when books were added (the caller reads its page again, in its sortcol order)
        public bool ImportBooksToCollection(String file, int sortcol)
        {
            List<String> refused = new List<String>();
            int added = 0;
            try
            {
                String[] lines = File.ReadAllLines(file, Encoding.UTF8);
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    for (int i = 1; i < lines.Length; i++)
                    {
                        if (lines[i].Trim().Length == 0)
                        {
                            continue;
                        }
                        String[] f = lines[i].Split('\t');
                        int rating;
                        // A line is refused unless it has exactly 11 tab-separated fields, a title
                        // that is not empty after trimming and a whole number as its rating.
                        if (f.Length != CstFields.Length || Module1.TrimText(f[0]).Length == 0 || !Int32.TryParse(f[8], out rating))
                        {
                            refused.Add((i + 1).ToString());
                            continue;
                        }
                        Book book = new Book();
                        book.Title = Module1.TrimText(f[0]);
                        book.Authors = SplitNames(f[1]);
                        book.Genres = SplitNames(f[2]);
                        // Publisher and serie go in as one name each; NamesToIds trims them and
                        // skips them when empty.
                        book.Publisher = f[3];
                        book.Serie = f[4];
                        book.Tags = SplitNames(f[5]);
                        book.Language = f[6];
                        book.Format = f[7];
                        // The rating is clamped to 0..10: 14 becomes 10 and -3 becomes 0.
                        book.Rating = Math.Max(0, Math.Min(10, rating));
                        book.Isbn10 = f[9];
                        book.Isbn13 = f[10];
                        // Each book is inserted on its own: when a later line throws, the books
                        // already inserted stay and the import stops.
                        this.InsertBook(conn, book);
                        added++;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to import the books of " + file + "\n" + e.Message);
            }
            if (refused.Count > 0)
            {
                // The count is shown only when some line was refused.
                MessageBox.Show(String.Format("{0} book(s) imported.\nThese lines could not be read: {1}", added, String.Join(", ", refused.ToArray())));
            }
            return added > 0;
        }

        /// <summary>
        /// Splits on ';' and trims, so "Austen, Jane; Bronte" gives two names and the "; " joins of
        /// ExportCollection read back as the same list.
        /// </summary>
        private static List<String> SplitNames(String text)
        {
            List<String> names = new List<String>();
            foreach (String n in text.Split(';'))
            {
                if (n.Trim().Length > 0)
                {
                    names.Add(n.Trim());
                }
            }
            return names;
        }

        // CST text when the name ends in .txt, XML otherwise; the same fields, with names
        public void ExportCollection(String file)
        {
            try
            {
                List<String[]> books = new List<String[]>();
                using (SQLiteConnection conn = this.OpenConnection())
                {
                    // Books come out by title without case, then by id; each is read by
                    // GetBookFromDatabase, on a connection of its own, to get its names. Covers
                    // are not exported.
                    foreach (DataRow r in Query(conn, "books", "SELECT id FROM books ORDER BY title COLLATE NOCASE, id").Rows)
                    {
                        Book b = this.GetBookFromDatabase((long)r[0]);
                        books.Add(new String[] { b.Title, String.Join("; ", b.Authors.ToArray()), String.Join("; ", b.Genres.ToArray()),
                            b.Publisher, b.Serie, String.Join("; ", b.Tags.ToArray()), b.Language, b.Format, b.Rating.ToString(), b.Isbn10, b.Isbn13 });
                    }
                }
                if (file.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
                {
                    List<String> lines = new List<String> { String.Join("\t", CstFields) };
                    foreach (String[] b in books)
                    {
                        // CR and LF become spaces so each book stays on one line, as
                        // ImportBooksToCollection reads line by line.
                        lines.Add(String.Join("\t", b).Replace("\r", " ").Replace("\n", " "));
                    }
                    // Written without a byte order mark; the import reads it with UTF-8.
                    File.WriteAllLines(file, lines.ToArray(), new UTF8Encoding(false));
                }
                else
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Indent = true;
                    using (XmlWriter w = XmlWriter.Create(file, settings))
                    {
                        w.WriteStartElement("collection");
                        w.WriteAttributeString("name", this.Name);
                        foreach (String[] b in books)
                        {
                            w.WriteStartElement("book");
                            for (int i = 0; i < CstFields.Length; i++)
                            {
                                // Element names are the CstFields with hyphens removed, e.g.
                                // "ISBN10".
                                w.WriteElementString(CstFields[i].Replace("-", ""), b[i]);
                            }
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to export the collection to " + file + "\n" + e.Message);
            }
        }
    }
}
