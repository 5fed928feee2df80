/*
 * Supplies a SQLite-net SQLiteConnection to whichever code resolves it.
 */
using SQLite;

namespace ObveVik
{
    public interface ISqlite
    {
        SQLiteConnection GetConnection();
    }
}
