/*
 * Static data access for the tb_applink table, where each row is one link with its category
 * (sortid), name, target path, icon path and x/y values. Every method builds a SQL string and
 * passes it to SQLHelper. Text values are quoted, with embedded single quotes doubled and null
 * treated as empty; numbers are concatenated as they are. Reads go through GetModel, which maps
 * one row to a tb_applinkinfo, and GetList calls it for each row it finds.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using HWork;
using System.Collections.Generic;
namespace MyDesk
{
    /// <summary>
    /// 数据访问类:tb_applink
    /// </summary>
    public class tb_applink
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(tb_applinkinfo model)
        {
            StringBuilder strSql = new StringBuilder();
            // id is left out of the column list, so its value comes from the database.
            strSql.Append("insert into tb_applink(");
            strSql.Append("sortid,appname,filepath,icopath,x,y");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("" + model.sortid + ",");
            strSql.Append("'" + (model.appname ?? "").Replace("'", "''") + "',");
            strSql.Append("'" + (model.filepath ?? "").Replace("'", "''") + "',");
            strSql.Append("'" + (model.icopath ?? "").Replace("'", "''") + "',");
            strSql.Append("" + model.x + ",");
            strSql.Append("" + model.y + "");
            strSql.Append(")");
            SQLHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public static int GetMaxId()
        {
            // Takes the row with the highest id; on an empty table Rows[0] throws instead of
            // returning a value.
            string sql = "select  top 1 * from tb_applink order by id desc";
            DataTable dt = SQLHelper.Query(sql).Tables[0];
            return int.Parse(dt.Rows[0]["id"].ToString());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(tb_applinkinfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tb_applink set ");
            strSql.Append("sortid=" + model.sortid + ",");
            strSql.Append("appname='" + (model.appname ?? "").Replace("'", "''") + "',");
            strSql.Append("filepath='" + (model.filepath ?? "").Replace("'", "''") + "',");
            strSql.Append("icopath='" + (model.icopath ?? "").Replace("'", "''") + "',");
            strSql.Append("x=" + model.x + ",");
            strSql.Append("y=" + model.y + "");
            // Every column except id is overwritten from the model, so fields left unset on it are
            // written as 0 or empty text.
            strSql.Append(" where id=" + model.id + "");
            SQLHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Delete(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tb_applink ");
            strSql.Append(" where id=" + id + "");
            SQLHelper.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 删除一组数据
        /// </summary>
        public static void DeleteList(int sortid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tb_applink ");
            // Removes every link whose sortid matches, that is, all links of one category.
            strSql.Append(" where sortid=" + sortid + "");
            SQLHelper.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static tb_applinkinfo GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" [id],[sortid],[appname],[filepath],[icopath],[x],[y] ");
            strSql.Append(" from tb_applink ");
            strSql.Append(" where id=" + id + "");
            tb_applinkinfo model = new tb_applinkinfo();
            DataSet ds = SQLHelper.Query(strSql.ToString());
            model.id = id;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A NULL column comes back as DBNull, whose ToString is empty, so a NULL sortid, x
                // or y leaves the model's 0 instead of failing int.Parse.
                if (ds.Tables[0].Rows[0]["sortid"].ToString() != "")
                {
                    model.sortid = int.Parse(ds.Tables[0].Rows[0]["sortid"].ToString());
                }
                model.appname = ds.Tables[0].Rows[0]["appname"].ToString();
                model.filepath = ds.Tables[0].Rows[0]["filepath"].ToString();
                model.icopath = ds.Tables[0].Rows[0]["icopath"].ToString();
                if (ds.Tables[0].Rows[0]["x"].ToString() != "")
                {
                    model.x = int.Parse(ds.Tables[0].Rows[0]["x"].ToString());
                }
                if (ds.Tables[0].Rows[0]["y"].ToString() != "")
                {
                    model.y = int.Parse(ds.Tables[0].Rows[0]["y"].ToString());
                }
                return model;
            }
            else
            {
                // A missing id yields null, not a partly filled model, even though model.id was
                // already set.
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public static List<tb_applinkinfo> GetList(string strWhere)
        {
            List<tb_applinkinfo> list = new List<tb_applinkinfo>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select [id],[sortid],[appname],[filepath],[icopath],[x],[y] ");
            strSql.Append(" FROM tb_applink ");
            // strWhere is appended as raw SQL after WHERE. A blank string selects all rows, and
            // null would throw at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            DataTable dt = SQLHelper.Query(strSql.ToString()).Tables[0];
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                // Each row is re-read by id through GetModel, one extra query per row, so list
                // items are built by the same mapping as single reads. A row deleted in between
                // would add a null entry.
                tb_applinkinfo model = GetModel(int.Parse(dt.Rows[j]["id"].ToString()));
                list.Add(model);
            }
            return list;
        }
    }
}
