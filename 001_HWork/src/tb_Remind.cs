/*
 * Holds one row of tb_remind (id, state, text, scheduled time and closed flag) in public fields
 * and reads or writes it through SQLHelper. Add and Update refuse a time that another row already
 * has and return false, so the code keeps stime unique. The other methods read a row or a list,
 * delete a row, or mark rows whose time has passed as closed.
 */
using System;
using System.Data;
using System.Data.OleDb;
namespace HWork
{
  public class tb_Remind
    {
        public tb_Remind()
        { }

        /// <summary>
        /// Takes its arguments in the order id, state, text, time and closed flag.
        /// </summary>
        public tb_Remind(int rid, int stat, string st, string stim,int close)
        {
            remindid = rid;
            state = stat;
            str = st;
            stime = stim;
            isclose = close;
        }

      public int remindid;
      public int state;
      public string str;
      public string stime;
      public int isclose;
      
        /// <summary>
        /// 添加
        /// </summary>
        public bool Add()
        {
            string sql;
            // A clash is counted when the lookup finds exactly one row with this time; a null
            // stime is both stored and compared as an empty string.
            if (SQLHelper.Query("select * from tb_remind where stime=?", new OleDbParameter("@stime", stime ?? "")).Tables[0].Rows.Count == 1) //判断定时时间是否存在
            {
                return false;
            }
            // remindid is left out of the insert, and each value binds to its ? in the order
            // listed.
            sql= "insert into tb_remind  (state,str,stime,isclose) values (?,?,?,?)";
            if (SQLHelper.ExecuteSql(sql, new OleDbParameter("@state", state), new OleDbParameter("@str", str ?? ""),
                   new OleDbParameter("@stime", stime ?? ""), new OleDbParameter("@isclose", isclose)) > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 删除
        /// </summary>
        public bool Del(int rid)
        {
            // Returns true when at least one row with that id was deleted, and false when none
            // matched.
            if (SQLHelper.ExecuteSql("delete from tb_remind where remindid=" + rid + "") > 0)
                return true;
            else
                return false;

        }
        /// <summary>
        /// 更新
        /// </summary>
        public bool Update()
        {
            string sql;
            // Same check as in Add, but this row's own remindid is excluded, so saving a reminder
            // whose time is unchanged is allowed.
            if (SQLHelper.Query("select * from tb_remind where stime=? and remindid<>?", new OleDbParameter("@stime", stime ?? ""),
                   new OleDbParameter("@remindid", remindid)).Tables[0].Rows.Count == 1) //判断定时时间是否存在
            {
                return false;
            }
            sql = "update tb_remind set state=?,str=?,stime=?,isclose=? where remindid=?";
            if (SQLHelper.ExecuteSql(sql, new OleDbParameter("@state", state), new OleDbParameter("@str", str ?? ""),
                   new OleDbParameter("@stime", stime ?? ""), new OleDbParameter("@isclose", isclose),
                   new OleDbParameter("@remindid", remindid)) > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 过期提醒
        /// </summary>
        public void OldUpdate()
        {
            // Times compare as text, so stime must use this same zero-padded "yyyy-MM-dd HH:mm"
            // form for text order to match time order.
            string sql = "update tb_remind set isclose=1 where stime<'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "'";
            SQLHelper.Query(sql);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetList(string where)
        {
            // where is inserted as written and must be a full condition; the latest times come
            // first.
            string sql = "select * from tb_remind where " + where + " order by stime desc";
            return SQLHelper.Query(sql).Tables[0];
        }
        public void GetModel(int rid)
        {
            DataTable dt = SQLHelper.Query("select * from tb_remind where remindid=" + rid + "").Tables[0];
            // Expects a row with rid to exist, since Rows[0] is read straight away, and fills
            // every field from that row.
            isclose = int.Parse(dt.Rows[0]["isclose"].ToString());
            remindid = int.Parse(dt.Rows[0]["remindid"].ToString());
            state = int.Parse(dt.Rows[0]["state"].ToString());
            stime = dt.Rows[0]["stime"].ToString();
            str = dt.Rows[0]["str"].ToString();
        }
    }
}
