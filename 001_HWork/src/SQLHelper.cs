/*
 * Static helpers that run SQL against the single OLE DB source named by connectionString. Each
 * call opens its own connection inside a using block, so no connection is kept between calls.
 * Non-query calls return affected row counts, and scalar calls turn null and DBNull into null.
 * Queries fill a DataSet table named "ds", and GetPage builds a TOP / NOT IN page query. An
 * OleDbException is rethrown as a plain Exception that carries only its message.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace HWork
{
    public class SQLHelper
    {
        //数据库连接字符串，可以动态更改connectionString支持多数据库.	
        public static string connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source=HWork.dll";

        #region 分页

        /// <summary>
        /// tb, where, sort and key are pasted into the SQL text, so where must be a complete
        /// condition such as "1=1" and key a unique column. The count output receives the number of
        /// pages, not the number of rows.
        /// </summary>
        public static DataSet GetPage(string tb, string where, int pageindex, int pagesize, out int count, string sort, string key)
        {
            string sql = null;
            // Page 1 uses a plain TOP query; later pages skip the first pagesize*(pageindex-1)
            // keys in the same sort order. Example: pagesize 10 and pageindex 3 take the TOP 10
            // rows whose key is not among the TOP 20 keys.
            if (pageindex > 1)
            {
                sql = "select top " + pagesize + " * from " + tb + "  where " + key + " not in (select top " + pagesize * (pageindex - 1) + " " + key + "  from " + tb + " where " + where + " "
                       + "order by " + sort + ")  and " + where + " order by  " + sort;
            }
            else
            {
                sql = "select top " + pagesize + " * from " + tb + "  where " + where + " order by  " + sort;
            }
            string sql1 = "select * from " + tb + " where " + where + " ";
            DataSet ds = SQLHelper.Query(sql1);
            // Rounds up: 25 rows at pagesize 10 gives (25+9)/10 = 3 pages, and 0 rows gives 0
            // pages.
            count = (ds.Tables[0].Rows.Count + pagesize - 1) / pagesize;
            return SQLHelper.Query(sql);

        }
        #endregion
        #region 执行简单SQL语句
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="SQLString">SQL语句</param>
        /// <returns>影响的记录数</returns>
        public static int ExecuteSql(string SQLString)
        {
            // The using blocks close the connection and command on every path; the extra Close in
            // the catch runs before the rethrow.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        return rows;
                    }
                    catch (OleDbException E)
                    {
                        connection.Close();
                        throw new Exception(E.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a string, or null when there is no row or
        /// the value is DBNull; callers must check for null before parsing.
        /// </summary>
        public static string ExecuteScalar(string sql)
        {
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(sql, conn))
                {
                    try
                    {
                        conn.Open();
                        object o = cmd.ExecuteScalar();
                        if (object.Equals(o, null) || object.Equals(o, DBNull.Value))
                        {
                            return null;
                        }
                        else return o.ToString();
                    }
                    catch (OleDbException e)
                    {
                        conn.Close();
                        throw new Exception(e.Message);
                    }
                }
            }
        }
        #endregion

        public static int ExecuteSqlInsertImg(string strSQL, byte[] fs)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                OleDbCommand cmd = new OleDbCommand(strSQL, connection);
                OleDbParameter myParameter = new OleDbParameter("@fs", SqlDbType.Image);
                myParameter.Value = fs;
                cmd.Parameters.Add(myParameter);
                try
                {
                    connection.Open();
                    int rows = cmd.ExecuteNonQuery();
                    return rows;
                }
                catch (OleDbException E)
                {
                    throw new Exception(E.Message);
                }
                finally
                {
                    // Disposes the command and closes the connection whether ExecuteNonQuery
                    // succeeded or threw.
                    cmd.Dispose();
                    connection.Close();
                }
            }
        }
        #region 执行带参数的SQL语句

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            // Parameters are bound to the ? placeholders in the order passed, as tb_Remind's
            // insert and update rely on.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        cmd.Parameters.AddRange(cmdParms);
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        return rows;
                    }
                    catch (OleDbException E)
                    {
                        connection.Close();
                        throw new Exception(E.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Works like ExecuteScalar but keeps the value's own type; it returns null when there is
        /// no row or the value is DBNull.
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                using (OleDbCommand cmd = new OleDbCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object o = cmd.ExecuteScalar();
                        if (object.Equals(o, null) || object.Equals(o, DBNull.Value))
                        {
                            return null;
                        }
                        else
                        {
                            return o;
                        }
                    }
                    catch (OleDbException e)
                    {
                        connection.Close();
                        throw new Exception(e.Message);
                    }
                }
            }
        }
        #endregion
        #region 获取数据集
        /// <summary>
        /// //返回数据集
        /// </summary>
        /// <param name="SQLString">sql语句</param>
        /// <returns>DataSet</returns>
        public static DataSet Query(string SQLString)
        {
            // The connection is opened before Fill, so Fill leaves it open and the using block
            // closes it; callers read the result as Tables[0].
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    OleDbDataAdapter command = new OleDbDataAdapter(SQLString, connection);
                    command.Fill(ds, "ds");
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
                return ds;
            }
        }

        /// <summary>
        /// 返回数据集(带参数)
        /// </summary>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                DataSet ds = new DataSet();
                try
                {
                    connection.Open();
                    OleDbDataAdapter command = new OleDbDataAdapter(SQLString, connection);
                    // Parameters are placed on the adapter's SelectCommand before Fill and are
                    // bound in placeholder order.
                    command.SelectCommand.Parameters.AddRange(cmdParms);
                    command.Fill(ds, "ds");
                }
                catch (OleDbException ex)
                {
                    throw new Exception(ex.Message);
                }
                return ds;
            }
        }
        #endregion
    }
}
