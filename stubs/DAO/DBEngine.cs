// Stand-in for Access DAO's DBEngine (Microsoft.Office.Interop.Access.Dao, the ACE DAO COM library), of which the
// suite calls CompactDatabase (DALManager.CompactDatabase). The databases are SQLite files here (see
// stubs/OleDb/OleDbConnection.cs), so compacting writes a packed copy of the source with SQLite's VACUUM INTO,
// which keeps every table, saved query and row. As with DAO, the copy must not exist yet and the source must.
using System;
using System.Data.SQLite;
using System.IO;

namespace Microsoft.Office.Interop.Access.Dao
{
	public interface DBEngine
	{
		void CompactDatabase(string SrcName, string DstName, object DstLocale = null, object Options = null, object SrcLocale = null);
	}

	public class DBEngineClass : DBEngine
	{
		/// <summary>
		/// The locale and ";pwd=" arguments are taken as DAO takes them for a database without a
		/// password: the copy has none either.
		/// </summary>
		public virtual void CompactDatabase(string SrcName, string DstName, object DstLocale = null, object Options = null, object SrcLocale = null)
		{
			string source = FilePath(SrcName);
			string destination = FilePath(DstName);
			if (!File.Exists(source))
			{
				throw new FileNotFoundException("Could not find file '" + SrcName + "'.", SrcName);
			}
			if (File.Exists(destination))
			{
				throw new IOException("Database '" + DstName + "' already exists.");
			}
			SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
			builder.DataSource = source;
			builder.FailIfMissing = true;
			using (SQLiteConnection connection = new SQLiteConnection(builder.ConnectionString))
			{
				connection.Open();
				using (SQLiteCommand command = new SQLiteCommand("VACUUM INTO @destination", connection))
				{
					command.Parameters.Add(new SQLiteParameter("@destination", destination));
					command.ExecuteNonQuery();
				}
			}
		}

		private static string FilePath(string path)
		{
			if (Path.DirectorySeparatorChar == '/' && path != null)
			{
				path = path.Replace('\\', '/');
			}
			return path;
		}
	}
}
