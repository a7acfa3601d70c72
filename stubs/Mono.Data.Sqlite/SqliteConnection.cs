// Stand-in for Mono.Data.Sqlite (Unity's SQLite provider): a thin layer handing on to Microsoft.Data.Sqlite.
using System;

namespace Mono.Data.Sqlite
{
	/// <summary>
	/// Takes Mono's connection string ("URI=file:path", "Data Source=path", "Version=3") and opens the same file
	/// through Microsoft.Data.Sqlite. Commands, readers and parameters are Microsoft.Data.Sqlite's own; integers
	/// read back as long and reals as double, as Mono's provider gives them. No pooling, so Close releases the file.
	/// </summary>
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString)
			: base(ToMicrosoft(connectionString))
		{
		}

		private static string ToMicrosoft(string connectionString)
		{
			var builder = new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder();
			builder.Pooling = false;
			foreach (string part in (connectionString ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = part.IndexOf('=');
				if (eq < 0)
				{
					continue;
				}
				string key = part.Substring(0, eq).Trim();
				string value = part.Substring(eq + 1).Trim();
				if (key.Equals("URI", StringComparison.OrdinalIgnoreCase))
				{
					builder.DataSource = value.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? value.Substring(5) : value;
				}
				else if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase) || key.Equals("DataSource", StringComparison.OrdinalIgnoreCase))
				{
					builder.DataSource = value;
				}
				// Version, Pooling and the rest of Mono's keys have no meaning here.
			}
			return builder.ToString();
		}
	}
}
