using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
public class DataBaseDrHelp
{
    /// <summary>
    /// Read once when the type loads; a missing "strcon" setting makes ToString throw and the type
    /// fails to initialize.
    /// </summary>
    public static readonly string strConn = ConfigurationManager.AppSettings["strcon"].ToString();
    SqlConnection sqlconn;
    SqlCommand cmd;
    SqlDataAdapter sda;
    SqlDataReader sdr;
    SqlParameter param;
    DataSet ds;
    #region 与数据库常规连接打开操作
    /// <summary>
    /// 与数据库的连接打开操作
    /// </summary>
    public void Open()
    {
       // Each call replaces the shared connection field, so one instance must not run two
       // operations at once or a reader's connection may be lost.
       sqlconn=new SqlConnection(strConn);
        sqlconn.Open(); //打开数据库的操作
    }
    #endregion
    #region 关闭数据库连接 回收系统的资源
    /// <summary>
    /// 关闭数据库的连接  回收系统开销得资源
    /// </summary>
    public void Close()
    {
        if (sqlconn!=null)
        {
            sqlconn.Close();
            sqlconn.Dispose();
        }
    }
    #endregion
    #region 执行Sql语句 返回DataSet类型
    /// <summary>
    /// 执行Sql 语句   返回DataSet类型
    /// </summary>
    /// <param name="strSql">要执行的SQl语句</param>
    /// <returns>表格对象</returns>
    public DataSet GetDs(string strSql)
    {
        Open();
        try
        {
            sda = new SqlDataAdapter(strSql, sqlconn);
            ds = new DataSet();
            sda.Fill(ds);
        }
        finally
        {
            Close();
        }
        return ds;
    }
    #endregion
    #region 实现GetDs (DataSet,Sql,TableName)类型的重载
    /// <summary>
    /// GetDs  重载 传入的参数类型为  ( DataSet,Sql,TableName)
    /// </summary>
    /// <param name="ds">要传入的数据集对象</param>
    /// <param name="strSql">要执行的Sql语句</param>
    /// <param name="strTableName">结果集要映射到的表名</param>
    public void GetDs(DataSet ds,string strSql,string strTableName)
    {
        Open();
        try
        {
            sda = new SqlDataAdapter(strSql, sqlconn);
            // Fill adds rows to the named table in the caller's data set, so repeated calls with one
            // name append to it.
            sda.Fill(ds,strTableName);
        }
        finally
        {
            Close();
        }
    }
    #endregion
    #region 执行Sql 语句 返回DataTable 类型
    /// <summary>
    /// 执行Sql  返回DataTable 类型的对象
    /// </summary>
    /// <param name="strSql">要执行的Sql语句</param>
    /// <returns></returns>
    public DataTable GetTable(string strSql)
    {
        // Only the first result table is returned; a batch that yields no result set leaves Tables
        // empty and indexing it throws.
        return GetDs(strSql).Tables[0];
    }
    #endregion
    #region 执行Sql 语句 返回SqlDataReader 类型
    /// <summary>
    /// 执行Sql语句，返回SqlDataReader类型对象
    /// </summary>
    /// <param name="strSql">要执行的Sql语句</param>
    /// <returns></returns>
    public SqlDataReader GetSqlDataReader(string strSql)
    {
        Open();
        cmd = new SqlCommand(strSql, sqlconn);
        // CommandBehavior.CloseConnection ties the connection's life to the reader: the caller
        // must close or dispose the returned reader, or the connection stays open.
        sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        return sdr;
    }
    #endregion
    #region 执行无绑定结果的Sql语句
    /// <summary>
    /// 执行没有绑定 结果的SQl语句   例如  删除语句
    /// </summary>
    /// <param name="strSql">要执行的SQl语句  </param>
    public void RunSql(string strSql)
    {
        Open();
        try
        {
            cmd = new SqlCommand(strSql, sqlconn);
            cmd.ExecuteNonQuery();
        }
        finally
        {
            Close();
        }
    }
    #endregion
    #region 执行Sql语句并返回执行的结果
    /// <summary>
    /// 执行绑定Sql 语句  返回执行的结果
    /// </summary>
    /// <param name="strSql">要执行的Sql语句</param>
    /// <returns></returns>
    public int RunSqlReturn(string strSql)
    {
        int n = 0;
        Open();
        try
        {
            cmd= new SqlCommand(strSql, sqlconn);
            // An empty sum comes back as DBNull and counts as 0; a failing query reaches the caller.
            object result = cmd.ExecuteScalar();
            n = result == DBNull.Value ? 0 : Convert.ToInt32(result);
        }
        finally
        {
            Close();
        }
        return n;
    }
    #endregion
    #region 执行ExecuteNonQuery方法
    /// <summary>
    /// 执行ExecuteNonQuery的方法
    /// </summary>
    /// <param name="strSql">传入的Sql语句</param>
    /// <param name="para">实体类数组参数</param>
    /// <returns></returns>
    public int ExecuteNonQuery(string strSql, SqlParameter[] para)
    {
        Open();
        try
        {
            cmd = new SqlCommand();
            PrepareCommand(sqlconn, cmd, strSql, para);
            return cmd.ExecuteNonQuery();
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            Close();
        }
    }
    #endregion
    #region 准备执行命令的方法
    /// <summary>
    /// 准备执行命令的方法
    /// </summary>
    /// <param name="sqlconn">已经与数据库建立的连接</param>
    /// <param name="cmd">执行语句的命令</param>
    /// <param name="cmdText">要执行的select insert  update 等SQL语句 </param>
    /// <param name="para">传体类数组参数</param>
    public void PrepareCommand(SqlConnection sqlconn, SqlCommand cmd, string cmdText, SqlParameter[] para)
    {
        //数据库开始于数据链接
        if (sqlconn.State != System.Data.ConnectionState.Open)
            sqlconn.Open();
        cmd.Connection = sqlconn;
        //传入执行命令的sql语句
        cmd.CommandText = cmdText;
        //参数的应用
        if (para != null)
        {
            foreach (SqlParameter p in para)
            {
                // A SqlParameter can belong to only one command's collection, so the same array
                // cannot be passed again without clearing it from the earlier command.
                cmd.Parameters.Add(p);
            }
        }
    }
    #endregion
    #region 执行ExecuteScalar方法
    /// <summary>
    /// 执行ExecuteScalar方法
    /// </summary>
    /// <param name="strSql">执行查询的Sql语句</param>
    /// <returns></returns>
    public string ExecuteScalar(string strSql)
    { //开启数据库
        Open();
        try
        {
            cmd = new SqlCommand(strSql, sqlconn);
            // A query that returns no rows gives a null scalar and DBNull gives an empty string;
            // both become an empty string. The finally block still closes the connection.
            return Convert.ToString(cmd.ExecuteScalar());
        }
        finally
        {
            Close();
        }
    }
    #endregion
}
