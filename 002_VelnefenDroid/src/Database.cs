/*
 * Provides the SQLite store that other code obtains through the Xamarin.Forms dependency service.
 * Constructing it fixes the file path and creates the tables, and afterwards each Get call opens a
 * new connection to that same file.
 */
using System;
using System.IO;
using Velnefen.Framework;
using Velnefen.Models;
using SQLite;

[assembly: Xamarin.Forms.Dependency(typeof(Velnefen.Droid.Database))]

namespace Velnefen.Droid
{
    public class Database:IDatabase
    {
        private readonly string _databasePath;

        public Database()
        {
            string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            _databasePath = Path.Combine(folder, "velnefen.db3");
            // This runs on every construction, and CreateTable keeps an existing table's rows, so
            // restarting the app keeps its data.
            InitializeDatabase();
        }

        public void InitializeDatabase()
        {
            using (var db=GetConnection())
            {
                db.CreateTable<UserModel>();
                db.CreateTable<MessageModel>();
                db.CreateTable<NewsModel>();
                db.CreateTable<GalleryImageModel>();
                db.CreateTable<EventModel>();
                db.CreateTable<PollModel>();

                db.CreateTable<SynchronizationInfo>();
            }
        }

        public SQLiteAsyncConnection GetAsyncConnection()
        {
            // The true flag stores DateTime values as ticks, the same as in GetConnection, so both
            // kinds of connection read dates alike. The caller must close the connection.
            return new SQLiteAsyncConnection(_databasePath, true);
        }

        public SQLiteConnection GetConnection()
        {
            return new SQLiteConnection(_databasePath, true);
        }
    }

}
