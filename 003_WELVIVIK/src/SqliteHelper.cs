/*
 * Maps C# classes to SQLite tables by reflection: each public field matches a column of the same
 * name, and each table is named after the type or given by the caller. Read helpers run a query
 * through Sqlite.ExecuteQuery, enumerate the QueryResult row by row, bind each row with
 * BindRowToClass, and dispose the result in finally. Write helpers build CREATE and INSERT
 * statements from the field list in GetFields order, so schema and inserted values line up by
 * position. SaveData recreates a table and fills it. LoadData reads it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using UnityEngine;

public class SqliteHelper
{
    /// <summary>
    /// Shared static handle; nothing here assigns it.
    /// </summary>
    public static Sqlite gamedataDB = null;

    public static string GetGamedataDBConnStr()
    {
        string dbFilename = @"/GameData.db";
        // Mono.Data.Sqlite connection string pointing at GameData.db under the app's persistent
        // data folder.
        return @"URI=file:" + Application.persistentDataPath + dbFilename;
    }

    public static T BindRowToClass<T>(IDataReader reader) where T : new()
    {
        T newClass = new T();
        Type classtype = newClass.GetType();

        FieldInfo[] fileds = classtype.GetFields();
        foreach (FieldInfo f in fileds)
        {
            object colValue = null;
            try
            {
                // The indexer throws for a column the row lacks, so fields without a matching
                // column keep their default value.
                colValue = reader[f.Name];
            }
            catch (Exception)
            {
                continue;
            }

            try
            {
                if (f.FieldType == typeof(bool))
                {
                    // SQLite INTEGER values come back boxed as long. Zero maps to false and any
                    // other number to true.
                    f.SetValue(newClass, ((long)colValue == 0) ? false : true);
                }
                else if (f.FieldType == typeof(int))
                {
                    // A boxed long cannot be unboxed straight to int, so it is unboxed as long
                    // first and then narrowed.
                    f.SetValue(newClass, (int)(long)colValue);
                }
                else
                {
                    f.SetValue(newClass, colValue);
                }
            }
            catch (Exception ex)
            {
                // SetValue type mismatches are logged and rethrown. Other failures, such as an
                // invalid cast when the column holds text or NULL, are skipped, and the field
                // keeps its default.
                if (ex is ArgumentException)
                {
                    Debug.LogError(string.Format("invalid type. {0}.{1} is {2}. excel data is {3}", classtype.Name, f.Name, f.FieldType, colValue.GetType().Name));
                    throw ex;
                }
            }
        }

        return newClass;
    }

    public static List<T> GetTableToList<T>(Sqlite db, string tablename) where T : new()
    {
        if (db == null)
        {
            throw new ArgumentNullException(@"db connection lost");
        }

        if (string.IsNullOrEmpty(tablename))
        {
            throw new ArgumentException(@"invalid table name");
        }

        List<T> result = null;
        QueryResult qResult = null;
        // The table name is formatted directly into the SQL text.
        string query = string.Format(@"select * from {0}", tablename);

        try
        {
            qResult = db.ExecuteQuery(query);
            foreach (IDataReader reader in qResult)
            {
                // The list is created on the first row, so an empty table returns null rather than
                // an empty list.
                if (result == null)
                {
                    result = new List<T>();
                }

                result.Add(BindRowToClass<T>(reader));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult = null;
            }
        }

        return result;
    }

    /// <typeparam name="T1">key</typeparam>
    /// <typeparam name="T2">value</typeparam>
    public static Dictionary<T1, T2> GetTableToDictionary<T1, T2>(Sqlite db, string tablename, string keyColumnName) where T2 : new()
    {
        if (db == null)
        {
            throw new ArgumentNullException(@"db connection lost");
        }

        if (string.IsNullOrEmpty(tablename))
        {
            throw new ArgumentException(@"invalid tablename");
        }

        if (string.IsNullOrEmpty(tablename))
        {
            throw new ArgumentException(@"invalid keycolumnName");
        }

        Dictionary<T1, T2> result = null;
        QueryResult qResult = null;
        string query = string.Format(@"select * from {0}", tablename);

        try
        {
            qResult = db.ExecuteQuery(query);
            foreach (IDataReader reader in qResult)
            {
                if (result == null)
                {
                    result = new Dictionary<T1, T2>();
                }

                // The row is bound before its key is checked, so rows with an empty-string key are
                // skipped after binding.
                T2 value = BindRowToClass<T2>(reader);
                object key = reader[keyColumnName];

                if(key.Equals(string.Empty))
                {
                    continue;
                }

                if(typeof(T1) == typeof(int))
                {
                    // SQLite returns integer keys as long, so a long 7 becomes int 7 for the (T1)
                    // unbox below. Other key types must already be boxed exactly as T1, or the
                    // cast throws.
                    key = System.Convert.ToInt32(key);
                }

                // A duplicate key stops the load with an ArgumentException naming the table and
                // key.
                if (result.ContainsKey((T1)key))
                {
                    throw new ArgumentException(string.Format("An element with same key already exists in the dictionary. Table Name = {0} , key = {1}", tablename, key));
                }

                result.Add((T1)key, value);
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult =  null;
            }
        }

        return result;
    }

    public static T GetRow<T>(Sqlite db, string tablename, string columnname, object columnValue) where T : new()
    {
        T result = default(T);

        QueryResult qResult = null;
        string query = string.Format(@"select * from {0} where {1} = @value", tablename, columnname);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The match value is sent as a string parameter, while the column name is formatted into
        // the SQL.
        parameters.Add("@value", System.Convert.ToString(columnValue));

        try
        {
            qResult = db.ExecuteQuery(query, parameters);
            foreach (IDataReader reader in qResult)
            {
                // Returns the first matching row; the finally block still disposes the result.
                // With no match, default(T) is returned, which is null for classes.
                return BindRowToClass<T>(reader);
            }
        }
        catch(Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult = null;
            }
        }

        return result;
    }

    public static int GetInt(Sqlite db, string tablename, string columnname, object columnValue, string rowValue)
    {
        QueryResult qResult = null;
        string query = string.Format(@"select * from {0} where {1} = @value", tablename, columnname);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@value", System.Convert.ToString(columnValue));

        try
        {
            qResult = db.ExecuteQuery(query, parameters);
            foreach (IDataReader reader in qResult)
            {
                // Reads the column named by rowValue from the first matching row. Both long and
                // numeric text convert, so "12" gives 12. Any other value, or no row at all, gives
                // -1.
                if (reader[rowValue] is long)
                {
                    return System.Convert.ToInt32(reader[rowValue]);
                }
                else if (reader[rowValue] is string)
                {
                    return System.Convert.ToInt32(reader[rowValue]);
                }
                return -1;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult = null;
            }
        }

        return -1;
    }

    public static List<T> GetRows<T>(Sqlite db, string tablename, string columnname, object columnValue) where T : new()
    {
        List<T> result = null;

        QueryResult qResult = null;        
        string query = string.Format(@"select * from {0} where {1} = @value", tablename, columnname);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@value", System.Convert.ToString(columnValue));

        try
        {
            qResult = db.ExecuteQuery(query, parameters);
            foreach (IDataReader reader in qResult)
            {
                if (result == null)
                {
                    result = new List<T>();
                }

                // Null when nothing matches, in the same way as GetTableToList.
                result.Add(BindRowToClass<T>(reader));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult = null;
            }
        }

        return result;
    }

    public static List<T> GetRowsByLike<T>(Sqlite db, string tablename, string columnname, object columnValue) where T : new()
    {
        List<T> result = null;

        QueryResult qResult = null;
        string query = string.Format(@"select * from {0} where {1} like @value", tablename, columnname);
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Any LIKE wildcards, such as % in "sword%", must come from the caller's value, because
        // none are added here.
        parameters.Add("@value", System.Convert.ToString(columnValue));

        try
        {
            qResult = db.ExecuteQuery(query, parameters);
            foreach (IDataReader reader in qResult)
            {
                if (result == null)
                {
                    result = new List<T>();
                }

                result.Add(BindRowToClass<T>(reader));
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
            if (qResult != null)
            {
                qResult.Dispose();
                qResult = null;
            }
        }

        return result;
    }

    public static void DropTable(Sqlite sqlite, string tablename)
    {
        // No IF EXISTS clause, so SQLite raises an error when the table is missing. CreateTable
        // calls this only after checkTableExist.
        sqlite.ExecuteNonQuery(string.Format("drop table {0}", tablename));
    }

    /// <summary>
    /// The table is named after type.Name and its columns come from public fields in GetFields
    /// order. InsertRow writes values positionally in the same order. forceCreate drops an existing
    /// table with all its rows. int, long and bool map to INTEGER, string to TEXT, float and double to
    /// REAL.
    /// </summary>
    public static void CreateTable(Sqlite sqlite, Type type, bool forceCreate)
    {
        string tablename = type.Name;
        bool bExist = checkTableExist(sqlite, tablename);
        if (bExist)
        {
            if (forceCreate == true)
            {
                DropTable(sqlite, tablename);
            }
            else
            {
                return;
            }
        }

        string query = "CREATE TABLE " + tablename + "(";        
        bool bFirst = true;

        FieldInfo[] fileds = type.GetFields();
        foreach (FieldInfo field in fileds)
        {
            if (bFirst == false)
            {
                query += ",";
            }

            query += field.Name + " ";

            Type fieldType = field.FieldType;
            if (fieldType == typeof(int))
            {
                query += "INTEGER";
            }
            else if (fieldType == typeof(string))
            {
                query += "TEXT";
            }
            else if (fieldType == typeof(float))
            {
                query += "REAL";
            }
            else if (fieldType == typeof(double))
            {
                query += "REAL";
            }
            else if (fieldType == typeof(long))
            {
                query += "INTEGER";
            }
            else if (fieldType == typeof(bool))
            {
                query += "INTEGER";
            }
            else
            {
                // Fields of other types get no column. bFirst stays unchanged, so no stray comma
                // appears. For example, int id, string name and a Vector3 give "CREATE TABLE T(id
                // INTEGER,name TEXT);".
                continue;
            }

            bFirst = false;
        }

        query += ");";

        Debug.Log(query);

        sqlite.ExecuteNonQuery(query);
    }

    public static void InsertRow(Sqlite sqlite, object someclass)
    {
        Type type = someclass.GetType();
        string tablename = type.Name;
        string query = @"INSERT INTO " + tablename + @" values(";
        bool bFirst = true;
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        FieldInfo[] fileds = type.GetFields();
        foreach (FieldInfo field in fileds)
        {
            if (bFirst == false)
            {
                query += ",";
            }

            Type fieldType = field.FieldType;
            object value = field.GetValue(someclass);
            if (value == null)
            {
                query += "null";
            }
            else if (fieldType == typeof(string))
            {
                // Strings go in as numbered parameters @p0, @p1 and so on, in field order.
                string paramName = "@p" + parameters.Count;
                query += paramName;
                parameters.Add(paramName, value.ToString());
            }
            else
            {
                // Non-string values are written inline with invariant culture, so 0.5f becomes
                // "0.5" under every locale. For example, {1, "a", 0.5} gives "INSERT INTO T
                // values(1,@p0,0.5);".
                query += System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }

            bFirst = false;
        }

        query += ");";

        Debug.Log(query);
        sqlite.ExecuteNonQuery(query, parameters);
    }

    public static void InsertOrReplace(Sqlite sqlite, object someclass)
    {
        Type type = someclass.GetType();
        string tablename = type.Name;
        // On a UNIQUE or PRIMARY KEY conflict, SQLite replaces the existing row; otherwise the new
        // row is inserted. Values are built as in InsertRow.
        string query = @"insert or replace into " + tablename + @" values(";
        bool bFirst = true;
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        FieldInfo[] fileds = type.GetFields();
        foreach (FieldInfo field in fileds)
        {
            if (bFirst == false)
            {
                query += ",";
            }

            Type fieldType = field.FieldType;
            object value = field.GetValue(someclass);
            if (value == null)
            {
                query += "null";
            }
            else if (fieldType == typeof(string))
            {
                string paramName = "@p" + parameters.Count;
                query += paramName;
                parameters.Add(paramName, value.ToString());
            }
            else
            {
                query += System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }

            bFirst = false;
        }

        query += ");";

        Debug.Log(query);
        sqlite.ExecuteNonQuery(query, parameters);
    }

    public static bool checkTableExist(Sqlite sqlite, string tablename)
    {
        string query = @"SELECT count(name) FROM sqlite_master WHERE type = 'table' AND name = @tablename;";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("@tablename", tablename);

        QueryResult result = sqlite.ExecuteQuery(query, parameters);
        try
        {
            // A count query returns exactly one row, so one Read suffices. The count arrives as
            // long.
            result.reader.Read();
            int count = (int)(long)result.reader[0];
            return (count != 0);
        }
        finally
        {
            result.Dispose();
        }
    }

    public static void SaveData<T>(Sqlite sqlite, List<T> classList) where T : new()
    {
        // Forces a drop, so any existing rows of that table are lost before the list is inserted.
        CreateTable(sqlite, typeof(T), true);

        foreach (T someclass in classList)
        {
            // One INSERT statement per item. An empty list leaves an empty table.
            InsertRow(sqlite, someclass);
        }
    }

    public static List<T> LoadData<T>(Sqlite sqlite) where T : new()
    {
        // Unlike GetTableToList, this returns an empty list rather than null when there are no
        // rows.
        List<T> result = new List<T>();
        QueryResult reader = sqlite.ExecuteQuery(string.Format(@"select * from {0}", typeof(T).Name));
        foreach (IDataReader rowreader in reader)
        {
            T newClass = default(T);
            newClass = BindRowToClass<T>(rowreader);
            result.Add(newClass);
        }
        return result;
    }
}
