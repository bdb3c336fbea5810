/*
 * Contract for getting sync and async SQLite connections and for setting up the database.
 */
using SQLite;

namespace Velnefen.Framework
{
    public interface IDatabase
    {
        SQLiteConnection GetConnection();
        SQLiteAsyncConnection GetAsyncConnection();
        void InitializeDatabase();
    }
}
