/*
 * Static data access for the tb_sort category table (sortid key, sortname text), plus the
 * tb_applinkinfo entity that tb_applink reads and writes. The tb_sort methods build SQL strings
 * for SQLHelper in the same way, doubling single quotes in names. The count and min/max lookups
 * read the first row of their result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using HWork;
namespace MyDesk
{
    /// <summary>
    /// 数据访问类:tb_sort
    /// </summary>
    public class tb_sort
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public static void Add(string sortname)
        {
            // sortid is not supplied, so the database provides it; GetMaxId returns the highest
            // sortid present.
            string sql = "insert into tb_sort (sortname) values ('" + (sortname ?? "").Replace("'", "''") + "') ";
            SQLHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public static void Update(int sortid, string sortname)
        {
            string sql = "update tb_sort set sortname='" + (sortname ?? "").Replace("'", "''") + "' where sortid=" + sortid + " ";
            SQLHelper.ExecuteSql(sql);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Del(int sortid)
        {
            // Only the category row is removed; links carrying this sortid remain until
            // tb_applink.DeleteList is called with it.
            string sql = "delete from tb_sort where sortid=" + sortid + "";
            SQLHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 得到数据列表
        /// </summary>
        public static DataTable GetList()
        {
            // Returns the raw table with every column, not entity objects.
            string sql = "select * from tb_sort";
            return SQLHelper.Query(sql).Tables[0];
        }
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public static int GetMaxId()
        {
            // GetMaxId and GetMimId both index Rows[0], so on an empty table they throw rather
            // than return a value, while count(*) in GetCount always yields one row.
            string sql = "select  top 1 *  from tb_sort order by sortid desc";
            DataTable dt = SQLHelper.Query(sql).Tables[0];
            return int.Parse(dt.Rows[0]["sortid"].ToString());
        }

        /// <summary>
        /// 得到最小ID
        /// </summary>
        public static int GetMimId()
        {
            string sql = "select  top 1 *  from tb_sort order by sortid asc";
            DataTable dt = SQLHelper.Query(sql).Tables[0];
            return int.Parse(dt.Rows[0]["sortid"].ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public static int GetCount()
        {
            string sql = "select  count(*) from tb_sort";
            DataTable dt = SQLHelper.Query(sql).Tables[0];
            // count(*) comes back as a single unnamed column, so it is read by position and
            // parsed.
            return int.Parse(dt.Rows[0][0].ToString());
        }
    }

    /// <summary>
	/// 实体类tb_applinkinfo 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	public class tb_applinkinfo
    {
        /// <summary>
        /// Backing fields start at 0 or null, and GetModel leaves the numeric ones at 0 for NULL
        /// columns.
        /// </summary>
        private int _id;
        /// <summary>
        /// Holds the same kind of value as the sortid column that tb_sort keys its rows by;
        /// tb_applink.DeleteList removes links by it.
        /// </summary>
        private int _sortid;
        private string _appname;
        private string _filepath;
        private string _icopath;
        /// <summary>
        /// Store the x and y values saved with a link; tb_applink writes them out and reads them
        /// back as integers.
        /// </summary>
        private int _x;
        private int _y;
        /// <summary>
        /// Id
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 所属分类
        /// </summary>
        public int sortid
        {
            set { _sortid = value; }
            get { return _sortid; }
        }
        /// <summary>
        /// 应用程序名称
        /// </summary>
        public string appname
        {
            set { _appname = value; }
            get { return _appname; }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string filepath
        {
            set { _filepath = value; }
            get { return _filepath; }
        }
        /// <summary>
        /// 图标路径
        /// </summary>
        public string icopath
        {
            set { _icopath = value; }
            get { return _icopath; }
        }
        /// <summary>
        /// x坐标
        /// </summary>
        public int x
        {
            set { _x = value; }
            get { return _x; }
        }
        /// <summary>
        /// y坐标
        /// </summary>
        public int y
        {
            set { _y = value; }
            get { return _y; }
        }
    }
}
