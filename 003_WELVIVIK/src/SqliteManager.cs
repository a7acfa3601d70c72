/*
 * Wraps one SqliteConnection and runs SQL on it. Sqlite is opened by OpenSqlite and released by
 * CloseSqlite, and every execute call needs an open connection. QueryResult runs its command in
 * the constructor and is its own enumerator: MoveNext reads the next row, and Current returns the
 * same reader each time. Because foreach disposes the enumerator it receives, enumeration ends by
 * closing the reader and command. Running the query again requires Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using Mono.Data.Sqlite;

public class Sqlite
{
    private SqliteConnection dbConn;

    public Sqlite()
    {

    }

    public void OpenSqlite(string connectionStr)
    {
        dbConn = new SqliteConnection(connectionStr);
        dbConn.Open();
    }

    public void CloseSqlite()
    {
        if (dbConn != null)
        {
            dbConn.Close();
            dbConn = null;
        }
    }

    public int ExecuteNonQuery(string query)
    {
        IDbCommand cmd = null;
        // Holds the rows-affected count from ExecuteNonQuery.
        int result = -1;
        try
        {
            cmd = dbConn.CreateCommand();
            cmd.CommandText = query;
            result = cmd.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            // On failure the command is disposed before rethrowing. This overload uses throw ex,
            // the parameter overload uses throw.
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
            throw ex;
        }
        return result;
    }

    public int ExecuteNonQuery(string query, Dictionary<string, object> parameters)
    {
        IDbCommand cmd = null;
        int result = -1;
        try
        {
            cmd = dbConn.CreateCommand();
            cmd.CommandText = query;
            AddParameters(cmd, parameters);
            result = cmd.ExecuteNonQuery();
        }
        catch (Exception)
        {
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
            throw;
        }
        return result;
    }

    public QueryResult ExecuteQuery(string query)
    {
        QueryResult result = null;

        try
        {
            // The constructor executes the query, so SQL errors surface here rather than during
            // enumeration.
            result = new QueryResult(dbConn, query);
        }
        catch (Exception ex)
        {
            if (result != null)
            {
                result = null;
            }
            throw ex;
        }

        return result;
    }

    public QueryResult ExecuteQuery(string query, Dictionary<string, object> parameters)
    {
        return new QueryResult(dbConn, query, parameters);
    }

    internal static void AddParameters(IDbCommand command, Dictionary<string, object> parameters)
    {
        if (parameters == null)
        {
            return;
        }

        foreach (KeyValuePair<string, object> pair in parameters)
        {
            IDbDataParameter param = command.CreateParameter();
            param.ParameterName = pair.Key;
            // ADO.NET needs DBNull.Value for SQL NULL, so null dictionary values are converted.
            param.Value = pair.Value ?? DBNull.Value;
            command.Parameters.Add(param);
        }
    }
}

public class QueryResult : IEnumerable<IDataReader>, IEnumerator<IDataReader>, IDisposable
{
    private IDbConnection connection;
    private string sotredQuery;
    /// <summary>
    /// Kept with the query text so Reset can execute the same command again.
    /// </summary>
    private Dictionary<string, object> queryParameters;

    private IDbCommand command;
    /// <summary>
    /// Public so checkTableExist can Read from it directly without enumerating.
    /// </summary>
    public IDataReader reader;

    public QueryResult(IDbConnection conn, string query)
        : this(conn, query, null)
    {
    }

    public QueryResult(IDbConnection conn, string query, Dictionary<string, object> parameters)
    {
        if (conn == null)
        {
            throw new ArgumentNullException(@"sql connection lost");
        }

        if (string.IsNullOrEmpty(query))
        {
            throw new ArgumentNullException(@"invalid qury");
        }

        connection = conn;
        sotredQuery = query;
        queryParameters = parameters;

        ExecuteQuery();
    }

    ~QueryResult()
    {
        Destroy();
    }

    /// <summary>
    /// The null checks let Destroy run more than once, because foreach, explicit Dispose and the
    /// finalizer may each call it.
    /// </summary>
    private void Destroy()
    {
        if (reader != null)
        {
            reader.Close();
            reader = null;
        }

        if (command != null)
        {
            command.Dispose();
            command = null;
        }
    }

    private void ExecuteQuery()
    {
        command = connection.CreateCommand();
        command.CommandText = sotredQuery;
        Sqlite.AddParameters(command, queryParameters);
        reader = command.ExecuteReader();
    }

    #region IEnumerable

    public IDataReader Current
    {
        get
        {
            return reader;
        }
    }

    object IEnumerator.Current
    {
        get
        {
            return reader;
        }
    }

    public bool MoveNext()
    {
        return reader.Read();
    }

    /// <summary>
    /// Advances to the next result set of a multi-statement query without reading a row.
    /// </summary>
    public bool MoveNextNoneRead()
    {
        return reader.NextResult();
    }

    public void Reset()
    {
        Destroy();
        ExecuteQuery();
    }

    public void Dispose()
    {
        Destroy();
    }

    public System.Collections.Generic.IEnumerator<IDataReader> GetEnumerator()
    {
        // Returns itself instead of a fresh enumerator, so a second foreach needs Reset first.
        return this;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return this;
    }

    #endregion
}
