using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using TalsaTro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalsaTro.Tests
{
    // Test helpers: collections made in a temporary folder, Form1's private parts, and an answerer for the
    // message boxes and dialogs a handler opens.
    static class Ui
    {
        public static string TempDir()
        {
            // one new folder per call, named by a GUID, so no two tests ever share a collection
            // file
            string dir = Path.Combine(Path.GetTempPath(), "talsatro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static T Get<T>(object target, string field)
        {
            // a misspelt field name makes GetField return null, and the failure shows as a
            // NullReferenceException here
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            // the handlers are called with a null sender; an exception they throw arrives wrapped
            // in a TargetInvocationException
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        // runs action while a timer hands each form that opens on top to answer (the text of a message box
        // is its label's), collecting what they said; answer closes the form or leaves it open
        public static List<string> Answering(Action action, Func<Form, bool> answer = null)
        {
            List<string> seen = new List<string>();
            Exception failure = null;
            HashSet<Form> before = new HashSet<Form>();
            // forms open before the action, such as the test's own Form1, are never answered
            foreach (Form f in Application.OpenForms) { before.Add(f); }
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // a copy, because closing a form changes Application.OpenForms while it is walked
                foreach (Form f in new List<Form>(OpenForms()))
                {
                    // only new, visible, modal forms count; marking them at once means a form left
                    // open by answer is answered once, not on every 50 ms tick
                    if (before.Contains(f) || !f.Visible || !f.Modal) { continue; }
                    before.Add(f);
                    // a message box keeps its text in a private field; any other form reports its
                    // title
                    seen.Add(f.GetType().Name == "MessageBoxForm" ? MessageText(f) : f.Text);
                    Form open = f;
                    // answered from the message loop, so that the timer goes on ticking for what the answer opens
                    f.BeginInvoke((MethodInvoker)delegate
                    {
                        // only the first failure is kept, and the form is closed anyway so the
                        // modal call returns and action can end
                        try { if (answer == null || answer(open)) { open.Close(); } }
                        catch (Exception e) { failure = failure ?? e; open.Close(); }
                    });
                }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
            // rethrown only once action has returned, with its original stack trace
            if (failure != null) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw(); }
            return seen;
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) { yield return f; }
        }

        static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            // without that field the title stands in for the text
            return fi != null ? (string)fi.GetValue(f) : f.Text;
        }

        // the bookshelf's item of the book with that title; null when it is not shown
        public static ListViewItem Find(Form1 f, string title)
        {
            // the bookshelf keeps each book's title in its ImageKey, so the match is on that
            foreach (ListViewItem item in f.getBookshelf().Items) { if (item.ImageKey == title) return item; }
            return null;
        }

        public static Form1 Open(string file)
        {
            Form1 form = new Form1();
            form.Show();
            Get<OpenFileDialog>(form, "openFileDialog2").FileName = file;
            // the FileOk handler is called directly, so no dialog is ever shown
            Call(form, "openFileDialog2_FileOk", null, new System.ComponentModel.CancelEventArgs());
            return form;
        }
    }

    // A collection of n books written with SQL: book i has distinct values in every field.
    static class Books
    {
        public static readonly string[] Last = { "Austen", "Bronte", "Calvino", "Dickens", "Eco", "Flaubert", "Gogol", "Hugo", "Ibsen", "Joyce" };

        public static string Create(string dir, int n, string name = "books")
        {
            string file = Path.Combine(dir, name + ".db");
            Collection.CreateNewCollection(file);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                // always ten rows in each general table, whatever n is, so every value a book
                // refers to exists
                for (int i = 0; i < Last.Length; i++)
                {
                    Exec(conn, "INSERT INTO authors (FullName) VALUES ('" + Last[i] + ", Jane')");
                    Exec(conn, "INSERT INTO genres (FullName) VALUES ('Genre " + (char)('A' + i) + "')");
                    Exec(conn, "INSERT INTO publishers (FullName) VALUES ('Publisher " + (char)('A' + i) + "')");
                    Exec(conn, "INSERT INTO tags (FullName) VALUES ('Tag " + (char)('A' + i) + "')");
                    Exec(conn, "INSERT INTO series (FullName) VALUES ('Serie " + (char)('A' + i) + "')");
                }
                for (int i = 0; i < n; i++)
                {
                    // with n = 30, book 1 gets k = 7 and book 10 gets k = 10; k takes every value
                    // 0..n-1 only when n is not a multiple of 7
                    int k = (i * 7) % n;   // a field order unlike the title's
                    // a runs 1..10 and is used for all five linked fields; with n = 3, book 1 gets
                    // k = 1 and a = 2 (Bronte), rating 1, Lang B, ISBN 0000001001
                    int a = k % 10 + 1;
                    // the added and modified days stay within 1..28, so every date is valid
                    Exec(conn, string.Format("INSERT INTO books (title, authors, rating, added, genres, publishers, language, isbn10, isbn13, tags, " +
                        "modified, serie, format) VALUES ('Book {0:00}', '{1}', {2}, '2020-01-{3:00} 10:00:00', '{1}', '{1}', 'Lang {4}', " +
                        "'{5:0000000000}', '978{5:0000000000}', '{1}', '2021-02-{6:00} 10:00:00', '{1}', 'Format {4}')",
                        i, a, k % 11, k % 28 + 1, (char)('A' + k % 5), 1000 + k, (n - k) % 28 + 1));
                }
            }
            return file;
        }

        static void Exec(SqliteConnection conn, string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn)) { cmd.ExecuteNonQuery(); }
        }
    }
}
